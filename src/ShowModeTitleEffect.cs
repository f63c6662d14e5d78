/*
 * Displays a banner on the HUD naming the game type and difficulty, then removes it. _Start arms a
 * 0.3 s timer. On expiry, the banner prefab for the difficulty is instantiated under the HUD
 * container, labelled, and its animation events are watched. MoveInEnd arms a 0.7 s hold timer,
 * after which the MoveOut state plays, and MoveOutEnd finishes the effect. Cleanup destroys the
 * banner, and Update must be called every frame to drive the timers.
 */
using UnityEngine;
using TMPro;

public class ShowModeTitleEffect : AbstractEffect, IUpdatable
{
	private float _MODE_TITLE_DELAY = 0.7f;
	private float __INITIAL_MODE_TITLE_DELAY = 0.3f;

	private string _gameType;
	private string _difficulty;
	private bool _overtime;
	private GameObject _modeTitle;
	private Timer _timer;
	private AnimationEventHandler _animationEventHandler;

	public ShowModeTitleEffect(string gameType, string difficulty, bool overtime) : base()
	{
		_gameType = gameType;
		_difficulty = difficulty;
		_overtime = overtime;
	}

	protected override void _Cleanup()
	{
		if (_modeTitle != null)
		{
			Object.Destroy(_modeTitle);
		}
		if (_timer != null)
		{
			_timer.complete -= _HandlePreAnimationDelayComplete;
			_timer = null;
		}
	}

	public override AbstractEffect Clone()
	{
		return new ShowModeTitleEffect(_gameType, _difficulty, _overtime);
	}

	public void Update()
	{
		if (_timer != null)
		{
			_timer.Update();
		}
	}

	protected override void _Start()
	{
		_timer = new Timer(__INITIAL_MODE_TITLE_DELAY, false);
		_timer.complete += _HandlePreAnimationDelayComplete;
	}

	private void _HandlePreAnimationDelayComplete(Timer timer)
	{
		timer.complete -= _HandlePreAnimationDelayComplete;

		// Any game type other than RACE or SURVIVAL uses the puzzle name.
		string gameTypeId = "MODE_PUZZLE";
		switch (_gameType)
		{
			case "RACE":
				gameTypeId = "MODE_RACE";
				break;
			case "SURVIVAL":
				gameTypeId = "MODE_SURVIVAL";
				break;
		}

		GameObject hudContainer = GameObject.Find("UI HUD/Container");
		string difficultyId = "DIFFICULTY_EASY";
		// PRO gets the special banner. The PRO and EASY banners are placed 40 units lower, while
		// NORMAL sits at the origin.
		switch (_difficulty)
		{
			case "NORMAL":
				difficultyId = "DIFFICULTY_NORMAL";
				_modeTitle = ResourceManager.instance.InstantiateByName("MODE_TITLE_NORMAL", Vector3.zero, hudContainer);
				break;
			case "PRO":
				difficultyId = "DIFFICULTY_PRO";
				_modeTitle = ResourceManager.instance.InstantiateByName("MODE_TITLE_SPECIAL", new Vector3(0f, -40f), hudContainer);
				break;
			case "EASY":
				_modeTitle = ResourceManager.instance.InstantiateByName("MODE_TITLE_EASY", new Vector3(0f, -40f), hudContainer);
				break;
		}

		TextMeshProUGUI label = _modeTitle.FindChildByName("Background/Label").GetComponent<TextMeshProUGUI>();
		label.text = LanguageManager.instance.GetById(gameTypeId) + " " + LanguageManager.instance.GetById(difficultyId);

		// The overtime label is part of the banner and is hidden for matches without overtime.
		if (!_overtime)
		{
			_modeTitle.FindChildByName("Background/OvertimeLabel").SetActive(false);
		}
		_animationEventHandler = _modeTitle.GetComponent<AnimationEventHandler>();
		_animationEventHandler.animationEvent += _HandleAnimationEvent;
		AudioManager.instance.PlaySfx("SFX_COUNTDOWN", 1f, 0f, 1f, false, false);
	}

	private void _HandleAnimationEvent(string animationEvent)
	{
		if (animationEvent == "MoveInEnd")
		{
			_timer = new Timer(_MODE_TITLE_DELAY, false);
			_timer.complete += _HandleTimerComplete;
		}
		else if (animationEvent == "MoveOutEnd")
		{
			_CompleteAndFinish();
		}
	}

	private void _HandleTimerComplete(Timer timer)
	{
		timer.complete -= _HandleTimerComplete;
		Animator animator = _modeTitle.GetComponent<Animator>();
		animator.Play("MoveOut");
	}
}
