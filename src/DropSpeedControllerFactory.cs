/// <summary>
/// Makes the mode's drop speed controller, starting at the given speed.
/// </summary>
public class DropSpeedControllerFactory
{
	private float _startSpeed;

	public DropSpeedControllerFactory(float startSpeed)
	{
		_startSpeed = startSpeed;
	}

	public DropSpeedController CreateDropSpeedController(DataModelFloat dropSpeedModel, DataModelFloat highestTowerModel)
	{
		return new DropSpeedController(dropSpeedModel, highestTowerModel, _startSpeed);
	}
}
