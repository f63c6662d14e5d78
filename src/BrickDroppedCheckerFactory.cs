/// <summary>
/// Makes the check that tells whether a tower brick has dropped away.
/// </summary>
public class BrickDroppedCheckerFactory
{
	public TowerPartRemoveChecker CreateBrickDroppedChecker()
	{
		return new TowerPartRemoveChecker();
	}
}
