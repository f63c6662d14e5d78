/// <summary>
/// Makes the wizard cheer; ends at once.
/// </summary>
public class WizardCheerEffect : WizardActionEffect
{
	public override AbstractEffect Clone()
	{
		return new WizardCheerEffect();
	}

	protected override void _Play(WizardAnimationController animationController)
	{
		animationController.Cheer();
	}
}
