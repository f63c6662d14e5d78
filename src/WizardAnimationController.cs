using System;
using UnityEngine;

/// <summary>
/// Plays the wizard's moods on its Animator through triggers. A self cast ends after its clip
/// time and a cast at another board when it is ended (spellCastEnd); Die reports died at once, which takes the wizard off the board.
/// </summary>
public class WizardAnimationController : IUpdatable, ICleanup
{
	private const float _CAST_SELF_TIME = 1f;

	public event Action died;
	public event Action spellCastEnd;

	private Animator _animator;
	private bool _paused;
	private float _castTimeLeft;
	private bool _dead;

	public void SetAnimator(Animator animator)
	{
		_animator = animator;
	}

	public void Update()
	{
		if (_paused || _castTimeLeft <= 0f)
		{
			return;
		}

		_castTimeLeft -= Time.deltaTime;
		if (_castTimeLeft <= 0f)
		{
			_castTimeLeft = 0f;
			_OnSpellCastEnd();
		}
	}

	public void Pause()
	{
		_paused = true;
		if (_animator != null)
		{
			_animator.speed = 0f;
		}
	}

	public void Resume()
	{
		_paused = false;
		if (_animator != null)
		{
			_animator.speed = 1f;
		}
	}

	public void Cleanup()
	{
		_animator = null;
		_castTimeLeft = 0f;
	}

	/// <summary>
	/// Only the first call counts.
	/// </summary>
	public void Die()
	{
		if (_dead)
		{
			return;
		}

		_SetTrigger("die");
		_dead = true;
		if (died != null)
		{
			died();
		}
	}

	public void Cheer()
	{
		_SetTrigger("cheer");
	}

	public void Laugh(bool hard = false)
	{
		_SetTrigger(hard ? "laughHard" : "laugh");
	}

	public void CastSelf()
	{
		_SetTrigger("castSelf");
		_castTimeLeft = _CAST_SELF_TIME;
	}

	/// <summary>
	/// Starts (true) or ends (false) casting at another board; the end raises spellCastEnd.
	/// </summary>
	public void CastOther(bool casting)
	{
		_SetTrigger(casting ? "castOther" : "castOtherEnd");
		if (!casting)
		{
			_OnSpellCastEnd();
		}
	}

	public void DoAction(bool big = false)
	{
		_SetTrigger(big ? "actionBig" : "action");
	}

	private void _SetTrigger(string trigger)
	{
		if (_animator != null && !_dead)
		{
			_animator.SetTrigger(trigger);
		}
	}

	private void _OnSpellCastEnd()
	{
		if (spellCastEnd != null)
		{
			spellCastEnd();
		}
	}
}
