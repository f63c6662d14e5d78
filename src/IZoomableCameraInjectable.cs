/// <summary>
/// Injectable that receives a ZoomableCamera through its single setter method.
/// </summary>
public interface IZoomableCameraInjectable : IInjectable
{
	void SetZoomableCamera(ZoomableCamera zoomableCamera);
}
