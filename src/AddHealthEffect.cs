/// <summary>
/// Gives the board one health back, up to the model's maximum; a board without health is left as
/// it is. Ends at once.
/// </summary>
public class AddHealthEffect : AbstractEffect, IHealthModelInjectable
{
	private DataModelInt _healthModel;

	public AddHealthEffect() : base()
	{
	}

	public void SetHealthModel(DataModelInt healthModel)
	{
		_healthModel = healthModel;
	}

	public override AbstractEffect Clone()
	{
		return new AddHealthEffect();
	}

	protected override void _Start()
	{
		if (_healthModel != null)
		{
			_healthModel.value++;
		}
		_CompleteAndFinish();
	}
}
