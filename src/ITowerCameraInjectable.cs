/// <summary>
/// Injectable that receives an AbstractTowerCamera through its SetTowerCamera method.
/// </summary>
public interface ITowerCameraInjectable : IInjectable
{
	void SetTowerCamera(AbstractTowerCamera towerCamera);
}
