/// <summary>
/// Injectable that receives a Tower instance through its single setter.
/// </summary>
public interface ITowerInjectable : IInjectable
{
	void SetTower(Tower tower);
}
