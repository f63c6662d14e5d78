/// <summary>
/// Injectable that receives the AbstractGameController through its single setter.
/// </summary>
public interface IGameControllerInjectable : IInjectable
{
	void SetGameController(AbstractGameController gameController);
}
