/*
 * Counts a medal total up from zero inside a medal container, with a tick sound whose pitch rises
 * on each step. At the same time an experience label tweens to its new value. _Start scales the
 * container up, and when that finishes the count-up timer chain and the experience tween begin
 * together. Each timer expiry raises the shown number by one and re-arms the timer. Once the
 * number reaches the amount, a short delay runs, then the container scales back down and the
 * effect finishes. An amount of zero finishes at once, and Update must be called every frame to
 * drive both timers.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class AnimateMedalAmountEffect : AbstractEffect, IUpdatable
{
	private const float _OVERALL_EFFECT_TIME = 0.3f;
	private const float _SCALE_SIZE = 1.3f;
	private const float _SCALE_TIME = 0.05f;
	private const float _COUNT_FINISH_DELAY = 0.089f;

	private TextMeshProUGUI _text;
	private GameObject _medalContainer;
	private int _amount;
	private int _winType;
	private float _numberChangeDelay;
	private int _currentNumber;
	private Timer _countUpTimer;
	private Timer _countFinishDelay;
	private string _audioName;
	private float _pitch;
	private float _pitchAdditionAmount;
	private TextMeshProUGUI _experiencePointsText;
	private int _currentExperience;
	private int _nextExperience;

	public AnimateMedalAmountEffect(GameObject medalContainer, int amount, int winType, TextMeshProUGUI experiencePointsText, int currentExperience, int nextExperience) : base()
	{
		_amount = amount;
		_winType = winType;
		_medalContainer = medalContainer;
		_experiencePointsText = experiencePointsText;
		_currentExperience = currentExperience;
		_nextExperience = nextExperience;
		_text = medalContainer.FindChildByName("label").GetComponent<TextMeshProUGUI>();
	}

	protected override void _Cleanup()
	{
		if (_countUpTimer != null)
		{
			_countUpTimer.complete -= _HandleTimerComplete;
		}
	}

	public override AbstractEffect Clone()
	{
		return new AnimateMedalAmountEffect(_medalContainer, _amount, _winType, _experiencePointsText, _currentExperience, _nextExperience);
	}

	public void Update()
	{
		if (_countUpTimer != null)
		{
			_countUpTimer.Update();
		}
		if(_countFinishDelay != null)
		{
			_countFinishDelay.Update();
		}
	}

	protected override void _Start()
	{
		// Do nothing if amount is 0
		if(_amount == 0)
		{
			_CompleteAndFinish();
		}
		else
		{
			// Spreads 0.3 s over the whole count; for example, amount 6 gives a 0.05 s step. The
			// amount is non-zero in this branch, so there is no division by zero.
			_numberChangeDelay = _OVERALL_EFFECT_TIME / _amount;
			if(_winType == 1)
			{
				_pitch = 2f;
			}
			else if(_winType == 2)
			{
				_pitch = 1.5f;
			}
			else if (_winType == 3)
			{
				_pitch = 1f;
			}
			else
			{
				_pitch = 0.8f;
			}
			// The pitch climbs by 0.5 across the whole count; for example, amount 5 adds 0.1 per
			// tick, so winType 1 starts at 2.0.
			_pitchAdditionAmount = 0.5f / _amount;

			_medalContainer.transform.DOScale(new Vector3(_SCALE_SIZE, _SCALE_SIZE, 1f), _SCALE_TIME).OnComplete(_HandleScaleUpComplete).SetUpdate(true);
		}
	}

	private void _StartCountUpTimer()
	{
		if (_countUpTimer != null)
		{
			_countUpTimer.complete -= _HandleTimerComplete;
		}
		// Showing the initial 0 is silent; each later number plays the tick and then raises the
		// pitch for the next one.
		if (_currentNumber != 0)
		{
			AudioManager.instance.PlaySfx("SFX_COUNTDOWN", 1f, 0f, _pitch, false, false);
			_pitch += _pitchAdditionAmount;
		}
		_text.text = _currentNumber.ToString();
		_countUpTimer = new Timer(_numberChangeDelay, true);
		_countUpTimer.complete += _HandleTimerComplete;
	}

	private void _HandleTimerComplete(Timer obj)
	{
		// Once the final number has been shown for one step, the timer is not re-armed; a brief
		// delay runs before the scale-down instead.
		if (_currentNumber == _amount)
		{
			_countUpTimer.complete -= _HandleTimerComplete;
			_countFinishDelay = new Timer(_COUNT_FINISH_DELAY, true);
			_countFinishDelay.complete += _HandleCountFinished;
		}
		else
		{
			_currentNumber++;
			_StartCountUpTimer();
		}
	}

	private void _HandleScaleDownComplete()
	{
		_CompleteAndFinish();
	}

	private void _HandleCountFinished(Timer obj)
	{
		_medalContainer.transform.DOScale(Vector3.one, _SCALE_TIME).OnComplete(_HandleScaleDownComplete).SetUpdate(true);
	}

	private void _HandleScaleUpComplete()
	{
		_StartCountUpTimer();
		DOTween.To(() => _currentExperience, x => _currentExperience = x, _nextExperience, _OVERALL_EFFECT_TIME).OnUpdate(_HandleExpUpdate).SetUpdate(true);
	}

	private void _HandleExpUpdate()
	{
		_experiencePointsText.text = LanguageManager.instance.GetById("LEVEL_UPDATE_EXPERIENCE", new Dictionary<string, string>() { { "{xp}", _currentExperience.ToString() } });
	}
}
