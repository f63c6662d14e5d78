/*
 * Shows a bonus-points object and then counts an experience figure up on screen. _Start arms a 0.3
 * s timer. When it fires, the bonus object is made visible and a second 0.3 s timer is armed. When
 * that one fires, a 0.2 s tween moves the experience value from the current to the next amount and
 * rewrites the localized label on every step. The effect finishes when the tween completes. The
 * timers are only stepped inside Update, so the owner has to call it every frame while the effect
 * runs.
 */
using TMPro;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class AnimateBonusPointsEffect : AbstractEffect, IUpdatable
{
	private const float _ANIMATION_TIME = 0.2f;
	private const float _DELAY_TIME = 0.3f;
	private const float _PITCH = 2.5f;

	private TextMeshProUGUI _experiencePointsText;
	private int _currentExperience;
	private int _nextExperience;
	private GameObject _experiencePointsBonus;
	private Timer _delayTimer;

	public AnimateBonusPointsEffect(GameObject experiencePointsBonus, TextMeshProUGUI experiencePointsText, int currentExperience, int nextExperience) : base()
	{
		_experiencePointsText = experiencePointsText;
		_currentExperience = currentExperience;
		_nextExperience = nextExperience;
		_experiencePointsBonus = experiencePointsBonus;
	}

	protected override void _Cleanup()
	{
		if(_delayTimer != null)
		{
			// Both handlers are removed because cleanup can happen during either delay phase;
			// removing a handler that is not attached does nothing.
			_delayTimer.complete -= _HandleInitialDelayComplete;
			_delayTimer.complete -= _HandleSecondDelayComplete;
		}
	}

	public override AbstractEffect Clone()
	{
		return new AnimateBonusPointsEffect(_experiencePointsBonus, _experiencePointsText, _currentExperience, _nextExperience);
	}

	public void Update()
	{
		if(_delayTimer != null)
		{
			_delayTimer.Update();
		}
	}

	protected override void _Start()
	{
		_delayTimer = new Timer(_DELAY_TIME, true);
		_delayTimer.complete += _HandleInitialDelayComplete;
	}

	private void _HandleExpUpdate()
	{
		_experiencePointsText.text = LanguageManager.instance.GetById("LEVEL_UPDATE_EXPERIENCE", new Dictionary<string, string>() { {"{xp}", _currentExperience.ToString() } });
	}

	private void _HandleInitialDelayComplete(Timer obj)
	{
		_delayTimer.complete -= _HandleInitialDelayComplete;
		_experiencePointsBonus.SetActive(true);
		_delayTimer = new Timer(_DELAY_TIME, true);
		_delayTimer.complete += _HandleSecondDelayComplete;
	}

	private void _HandleSecondDelayComplete(Timer obj)
	{
		_delayTimer.complete -= _HandleSecondDelayComplete;
		// SetUpdate(true) runs the tween on unscaled time, so it still progresses while the game's
		// time scale is zero.
		DOTween.To(() => _currentExperience, x => _currentExperience = x, _nextExperience, _ANIMATION_TIME).OnUpdate(_HandleExpUpdate).SetUpdate(true).OnComplete(_HandleBonusPointsComplete);
		AudioManager.instance.PlaySfx("SFX_COUNTDOWN", 1f, 0f, _PITCH, false, false);
	}

	private void _HandleBonusPointsComplete()
	{
		_CompleteAndFinish();
	}
}
