/// <summary>
/// Plays its effect each time the board's health goes down.
/// </summary>
public class LifeLostEffectTrigger : EffectTriggerListener, IHealthModelInjectable
{
	/// <summary>
	/// The first base argument is null. Play is driven only by the health subscription made in
	/// SetHealthModel.
	/// </summary>
	public LifeLostEffectTrigger(AbstractEffect effect) : base(null, effect)
	{
	}

	public override EffectTriggerListener Clone()
	{
		return new LifeLostEffectTrigger(_effect);
	}

	/// <summary>
	/// Left empty: this trigger does not listen to the gameplay controller at all.
	/// </summary>
	public override void SetGamePlayController(AbstractGamePlayController gamePlayController)
	{
	}

	public void SetHealthModel(DataModelInt healthModel)
	{
		healthModel.valueChanged += _HandleHealthChanged;
	}

	private void _HandleHealthChanged(int newValue, int previousValue)
	{
		// Only a drop plays the effect, so 3 to 2 plays it once. A rise such as 2 to 3, or equal
		// values, does nothing.
		if (newValue < previousValue)
		{
			// A health loss has no brick attached, so the effect plays with null.
			_Play(null);
		}
	}
}
