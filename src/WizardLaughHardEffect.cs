/// <summary>
/// Makes the wizard laugh hard; ends at once.
/// </summary>
public class WizardLaughHardEffect : WizardActionEffect
{
	public override AbstractEffect Clone()
	{
		return new WizardLaughHardEffect();
	}

	protected override void _Play(WizardAnimationController animationController)
	{
		animationController.Laugh(true);
	}
}
