/// <summary>
/// Receives the casting AbstractGameController through a setter, without extending IInjectable.
/// </summary>
public interface ICastingGameControllerInjectable 
{
	void SetCastingGameController(AbstractGameController gameController);
}
