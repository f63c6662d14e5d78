/// <summary>
/// Injectable that receives a LocalGamePlayController through its single setter.
/// </summary>
public interface ILocalGameInjectable : IInjectable
{
	void SetLocalGamePlayController(LocalGamePlayController localGamePlayController);
}
