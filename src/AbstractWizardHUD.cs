/// <summary>
/// Base for HUD layers tied to one wizard, with empty virtual Init, Cleanup, Update, Show, Hide and
/// SetWizard hooks for subclasses to override. Unlike AbstractHUD it creates no skin and no views,
/// so calling these methods on the base does nothing.
/// </summary>
public class AbstractWizardHUD : IUpdatable, ICleanup
{
	//--------------------------------------------------------------------------------
	public AbstractWizardHUD()
	{
	}
	//--------------------------------------------------------------------------------
	public virtual void Init()
	{
	}

	//--------------------------------------------------------------------------------
	public virtual void Cleanup()
	{
	}

	//--------------------------------------------------------------------------------
	public virtual void Update()
	{
	}

	//--------------------------------------------------------------------------------
	public virtual void Show(bool instant = false)
	{		
	}
	
	//------------------------------------------------------------------------
	public virtual void Hide(bool instant = false)
	{		
	}
	
	public virtual void SetWizard (AbstractWizard wizard)
	{
	}
}
