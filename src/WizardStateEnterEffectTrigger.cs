/// <summary>
/// Plays its effect each time the board's wizard animation enters the named state.
/// </summary>
public class WizardStateEnterEffectTrigger : EffectTriggerListener, IWizardInjectable
{
	private string _state;

	public WizardStateEnterEffectTrigger(string state, AbstractEffect effect) : base(null, effect)
	{
		_state = state;
	}

	public override EffectTriggerListener Clone()
	{
		return new WizardStateEnterEffectTrigger(_state, _effect);
	}

	public override void SetGamePlayController(AbstractGamePlayController gamePlayController)
	{
	}

	/// <summary>
	/// The state events come from the wizard's animator object; a wizard spawned over the network gets it later.
	/// </summary>
	public void SetWizard(AbstractWizard wizard)
	{
		if (!wizard.hasGameObject)
		{
			wizard.init += worldObject => SetWizard(wizard);
			return;
		}
		wizard.FindChildByName("WizardObject/Wizard").GetComponent<StateEventHandler>().stateEnter += _HandleStateEnter;
	}

	private void _HandleStateEnter(string state)
	{
		if (state == _state)
		{
			_Play(null);
		}
	}
}
