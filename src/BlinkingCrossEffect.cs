/*
 * When started, the effect creates the BLINKING_CROSS resource under the HUD skin and toggles it
 * each frame by elapsed time. It destroys the cross when the duration runs out or on cleanup.
 * Without an injected HUD or skin it finishes at once.
 */
using UnityEngine;

/// <summary>
/// Blinks the large cross over the board's HUD for duration seconds, then removes it and ends.
/// </summary>
public class BlinkingCrossEffect : AbstractEffect, IHUDInjectable, IUpdatable
{
	private const float _BLINK_INTERVAL = 0.1f;

	private float _duration;
	private float _time;
	private AbstractHUD _hud;
	private GameObject _cross;

	public BlinkingCrossEffect(float duration) : base()
	{
		_duration = duration;
	}

	public void SetHud(AbstractHUD hud)
	{
		_hud = hud;
	}

	public override AbstractEffect Clone()
	{
		return new BlinkingCrossEffect(_duration);
	}

	public void Update()
	{
		if (_cross == null)
		{
			return;
		}
		_time += Time.deltaTime;
		if (_time >= _duration)
		{
			_RemoveCross();
			_CompleteAndFinish();
			return;
		}
		// The cross is shown in even 0.1-second slots. At 0.25 s the slot is 2, so it is shown; at
		// 0.15 s the slot is 1, so it is hidden.
		_cross.SetActive(((int)(_time / _BLINK_INTERVAL)) % 2 == 0);
	}

	protected override void _Start()
	{
		if (_hud == null || _hud.skin == null)
		{
			_CompleteAndFinish();
			return;
		}
		_cross = Singleton<ResourceManager>.instance.InstantiateByName("BLINKING_CROSS", Vector3.zero, _hud.skin);
	}

	protected override void _Cleanup()
	{
		_RemoveCross();
	}

	private void _RemoveCross()
	{
		if (_cross != null)
		{
			GameObject.Destroy(_cross);
			_cross = null;
		}
	}
}
