/// <summary>
/// Injectable that receives a MirrorCamera as the tower background camera.
/// </summary>
public interface ITowerBackgroundCameraInjectable : IInjectable
{
	void SetTowerBackgroundCamera(MirrorCamera camera);
}
