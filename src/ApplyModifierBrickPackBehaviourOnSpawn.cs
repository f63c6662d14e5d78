/// <summary>
/// Gives every brick the board spawns a new modifier of type T, so it shows while the brick falls.
/// </summary>
public class ApplyModifierBrickPackBehaviourOnSpawn<T> : ApplyModifierBrickPackBehaviour<T> where T : AbstractBrickModifier, new()
{
	public override void SetGamePlayController(AbstractGamePlayController gamePlayController)
	{
		gamePlayController.spawnBrick += _ApplyModifier;
	}
}
