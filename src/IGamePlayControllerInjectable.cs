/// <summary>
/// Injectable that receives an AbstractGamePlayController through its single setter.
/// </summary>
public interface IGamePlayControllerInjectable : IInjectable
{
	void SetGamePlayController(AbstractGamePlayController gamePlayController);
}
