/// <summary>
/// Gives every brick the board places a new modifier of type T.
/// </summary>
public class ApplyModifierBrickPackBehaviour<T> : BrickPackBehaviour, IGamePlayControllerInjectable where T : AbstractBrickModifier, new()
{
	public virtual void SetGamePlayController(AbstractGamePlayController gamePlayController)
	{
		gamePlayController.placeBrick += _ApplyModifier;
	}

	protected void _ApplyModifier(Brick brick)
	{
		brick.ApplyModifier(new T());
	}
}
