/// <summary>
/// The survival world's front islands and the wave number banner, shown by WaveActivated.
/// </summary>
public class SurvivalForeground : AbstractBackground
{
	private SharedAgonyLayer _sharedAgonyLayer;

	public SurvivalForeground(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Foreground", BackgroundCameraNames.FOREGROUND, BackgroundContainerNames.FOREGROUND)
	{
		_camera.clearFlags = UnityEngine.CameraClearFlags.Depth;
		_camera.depth = 90f;
	}

	public void WaveActivated(int waveNumber)
	{
		_sharedAgonyLayer.WaveActivated(waveNumber);
	}

	protected override void _AddLayers()
	{
		_AddLayer(new SurvivalForegroundIslandsLayer(_camera, "BackgroundLandscapeFront", 1f));
		_sharedAgonyLayer = (SharedAgonyLayer)_AddLayer(new SharedAgonyLayer("BackgroundLandscapeFront", 0f));
	}
}
