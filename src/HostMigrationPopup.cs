/*
 * Shows a blinking icon and host-migration text while the host changes, and stays on screen for at
 * least three seconds. Update, driven through IUpdatable, blinks the icon, switches from the
 * dropped message to the swapping message after 1.5 seconds, and raises minTimeVisible once the
 * minimum time has passed. A close requested earlier is remembered in _closeCalled, and Update
 * completes it when the minimum time is reached.
 */
using System;
using UnityEngine;
using TMPro;

public class HostMigrationPopup : BasePopup, IUpdatable
{
	private const float _ICON_BLINK_ON_TIME = 0.7f;
	private const float _ICON_BLINK_OFF_TIME = 0.3f;
	private const float _HOST_DROPPED_TEXT_TIME = 1.5f;
	private const float _MIN_TOTAL_TIME_VISIBLE = 3f;

	private GameObject _icon;
	private TextMeshProUGUI _textFront;
	private TextMeshProUGUI _textBack;
	private string _lastLanguageId;
	private float _openedTime;
	private float _lastIconBlinkTime = -1f;
	private bool _closing;
	private bool _closeCalled;

	public HostMigrationPopup() : base("HOST_MIGRATION_POPUP", true, false)
	{
		_textFront = WBTools.FindChildByName( _container, "HostDropped/TextFront" ).GetComponent<TextMeshProUGUI>();
		_textBack = WBTools.FindChildByName( _container, "HostDropped/TextBack" ).GetComponent<TextMeshProUGUI>();		
		_SetText( "POPUP_HOST_MIGRATION_HOST_DROPPED" );

		_icon = WBTools.FindChildByName( _container, "HostDropped/Image" );
		_icon.SetActive( false );
	}

	public event Action minTimeVisible;

	public bool minTimeVisiblePassed { get; private set; }

	public void Update()
	{
		if( _closing )
		{
			return;
		}

		float time = Time.realtimeSinceStartup;
		if( _icon != null )
		{
			// The icon blinks 0.7 s on and 0.3 s off. It uses real time, so the blinking continues
			// when the time scale is zero.
			if( (_icon.activeSelf && time > _lastIconBlinkTime + _ICON_BLINK_ON_TIME)
				|| (!_icon.activeSelf && time > _lastIconBlinkTime + _ICON_BLINK_OFF_TIME) )
			{
				_lastIconBlinkTime = time;
				_icon.SetActive( !_icon.activeSelf );
			}
		}

		if( time > _openedTime + _HOST_DROPPED_TEXT_TIME )
		{
			// This runs every frame after 1.5 s, but _SetText skips a repeated key, so the text is
			// assigned only once.
			_SetText( "POPUP_HOST_MIGRATION_SWAPPING_HOST" );
		}

		if( time > _openedTime + _MIN_TOTAL_TIME_VISIBLE )
		{
			if( !minTimeVisiblePassed )
			{
				minTimeVisiblePassed = true;
				_OnMinTimeVisible();
			}

			if( _closeCalled )
			{
				_closing = true;
				base._Close();
			}
		}
	}
	protected override void _CreateInputLayer()
	{
		// Reuses an existing input layer on reopen instead of creating a new one.
		if( _inputLayer == null )
		{
			base._CreateInputLayer();
		}
	}

	protected override void _Open()
	{
		// Restores the first message and clears the timing flags so the popup can be reopened.
		_SetText( "POPUP_HOST_MIGRATION_HOST_DROPPED" );
		base._Open();
		_openedTime = Time.realtimeSinceStartup;
		minTimeVisiblePassed = false;
		_closing = false;
		_closeCalled = false;
	}

	protected override void _Close()
	{
		if( Time.realtimeSinceStartup > _openedTime + _MIN_TOTAL_TIME_VISIBLE )
		{
			_closing = true;
			base._Close();
		}
		else
		{
			// If the close comes too early, the request is remembered and Update closes the popup
			// after 3 seconds.
			_closeCalled = true;
		}
	}

	private void _SetText( string languageId )
	{
		if( _lastLanguageId == languageId )
		{
			return;
		}

		_lastLanguageId = languageId;
		string text = LanguageManager.Gets( languageId );
		if( _textFront != null )
		{
			_textFront.text = text;
		}
		if( _textBack != null )
		{
			_textBack.text = text;
		}
	}

	private void _OnMinTimeVisible()
	{
		if( minTimeVisible != null )
		{
			minTimeVisible();
		}
	}
}
