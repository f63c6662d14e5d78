/// <summary>
/// Makes the mode's drop speed controller, starting at the given speed.
/// </summary>
public class DropSpeedControllerFactory
{
	private float _startSpeed;

	/// <summary>
	/// The cap handed to each controller; 0 or less leaves the speed uncapped.
	/// </summary>
	public float maxSpeed = -1;

	public DropSpeedControllerFactory(float startSpeed)
	{
		_startSpeed = startSpeed;
	}

	public DropSpeedController CreateDropSpeedController(DataModelFloat dropSpeedModel, DataModelFloat highestTowerModel)
	{
		DropSpeedController dropSpeedController = new DropSpeedController(dropSpeedModel, highestTowerModel, _startSpeed);
		dropSpeedController.maxSpeed = maxSpeed;
		return dropSpeedController;
	}
}
