/*
 * Creates a popup of the stored type by reflection, passing the stored arguments to the
 * constructor that matches them.
 */
using System;

public class ShowPopupEffect : AbstractShowPopupEffect
{
	private Type _popupType;
	private object[] _args;

	public ShowPopupEffect(Type popupType, object[] args)
	{
		_popupType = popupType;
		_args = args;
	}

	public override AbstractEffect Clone()
	{
		return new ShowPopupEffect(_popupType, _args);
	}

	protected override BasePopup _CreatePopup()
	{
		return (BasePopup)Activator.CreateInstance(_popupType, _args);
	}
}
