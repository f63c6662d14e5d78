/// <summary>
/// Shows the injected HUD. When waitUntilComplete is set, the effect keeps running until the HUD
/// raises showComplete; otherwise, or when no HUD was injected, it completes right away.
/// </summary>
public class HudShowEffect : AbstractEffect, IHUDInjectable, IInjectable
{
	private AbstractHUD _hud;
	private bool _waitUntilComplete;

	public HudShowEffect(bool waitUntilComplete = false)
	{
		_waitUntilComplete = waitUntilComplete;
	}

	protected override void _Cleanup()
	{
		if (_hud != null)
		{
			_hud.showComplete -= _HandleShowComplete;
		}
	}

	public void SetHud(AbstractHUD hud)
	{
		_hud = hud;
	}

	public override AbstractEffect Clone()
	{
		return new HudShowEffect(_waitUntilComplete);
	}

	protected override void _Start()
	{
		if (_hud != null)
		{
			_hud.Show(false);
			if (_waitUntilComplete)
			{
				// _Cleanup unsubscribes this handler, so ending the effect early leaves no
				// listener on the HUD.
				_hud.showComplete += _HandleShowComplete;
			}
			else
			{
				_CompleteAndFinish();
			}
		}
		else
		{
			_CompleteAndFinish();
		}
	}

	private void _HandleShowComplete()
	{
		_CompleteAndFinish();
	}
}
