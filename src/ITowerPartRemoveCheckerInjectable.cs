/// <summary>
/// Injectable that receives a TowerPartRemoveChecker through its single setter method.
/// </summary>
public interface ITowerPartRemoveCheckerInjectable : IInjectable
{
	void SetTowerPartRemoveChecker(TowerPartRemoveChecker towerPartRemoveChecker);
}
