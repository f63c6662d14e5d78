/// <summary>
/// Holds a curse's effect templates and queues a fresh clone of each one on the game controller
/// every time ApplyEffect runs.
/// </summary>
public class WorldCurse
{
	AbstractEffect[] _curseEffects;

	public WorldCurse (AbstractEffect[] curseEffects, bool allowMultipleIn = true)
	{
		_curseEffects = curseEffects;
		allowMultiple = allowMultipleIn;
	}

	public bool allowMultiple
	{
		get; private set;
	}

	public void ApplyEffect (AbstractGameController gameController)
	{
		foreach(AbstractEffect effect in _curseEffects)
		{
			AbstractEffect clonedEffect = effect.Clone();
			gameController.AddSpellEffect(clonedEffect);
		}
	}
}
