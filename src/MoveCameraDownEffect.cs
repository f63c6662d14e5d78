/// <summary>
/// Slides a camera back down over time until the bottom of its view is at the ground (0). With
/// waitForMove the effect completes when the camera arrives; otherwise at once.
/// </summary>
public class MoveCameraDownEffect : MoveCameraUpEffect
{
	public MoveCameraDownEffect(ZoomableCamera zoomableCamera, bool waitForMove, float time) : base(zoomableCamera, 0f, waitForMove, time)
	{
	}

	public override AbstractEffect Clone()
	{
		return new MoveCameraDownEffect(_zoomableCamera, _waitForMove, _time);
	}
}
