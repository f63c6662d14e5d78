/// <summary>
/// Opens the popup the subclass creates and finishes when it closes; with no popup it finishes at
/// once.
/// </summary>
public abstract class AbstractShowPopupEffect : AbstractEffect
{
	private BasePopup _popup;

	protected abstract BasePopup _CreatePopup();

	protected override void _Start()
	{
		_popup = _CreatePopup();
		if (_popup == null)
		{
			_CompleteAndFinish();
			return;
		}

		_popup.close += _HandlePopupClosed;
		_popup.Open();
	}

	protected override void _Cleanup()
	{
		_CleanupPopup();
	}

	private void _CleanupPopup()
	{
		if (_popup != null)
		{
			_popup.close -= _HandlePopupClosed;
			_popup.Cleanup();
			_popup = null;
		}
	}

	private void _HandlePopupClosed(BasePopup popup)
	{
		_CleanupPopup();
		_CompleteAndFinish();
	}
}
