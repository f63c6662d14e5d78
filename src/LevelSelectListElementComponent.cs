/*
 * Renders one level entry of a single-player list. SetSkin finds the skin's parts, picks
 * background and wizard prefabs by model subtype, and writes the level index. Selection and the
 * enableInput flag decide, in _UpdateView, whether the wizard and the selection marker show.
 * AnimateUnlock plays a completion animation: its SPAWN_STARS event fires particles and optional
 * sounds, and its SHOW_MEDAL_COMPLETE event raises animationComplete. Levels that are not
 * completed raise it at once.
 */
using System;
using UnityEngine;
using TMPro;

public class LevelSelectListElementComponent : ListSelectElementComponent
{
	public event Action<LevelSelectListElementComponent> animationComplete;
	/// <summary>
	/// Write-only; false hides the selection marker even on the selected entry.
	/// </summary>
	public bool enableInput
	{
		set
		{
			_SetEnableInput(value);
		}
	}

	private const float _ANIMATION_TIME = 1f;

	private const string _SHOW_MEDAL_COMPLETE = "SHOW_MEDAL_COMPLETE";
	private const string _SPAWN_STARS = "SPAWN_STARS";
	private const string _WIZARD_ANIM_END = "WIZARD_ANIM_END";

	private const int _STAR_PARTICLES_TO_EMIT = 50;

	private AbstractSinglePlayerGameModeModel _data;
	private GameObject _medal;
	private GameObject _wizard;
	private GameObject _selected;

	private Animator _animator;
	private AnimationEventHandler _animationEventHandler;

	private GameObject _spawnStars;
	protected TextMeshProUGUI _label;
	protected TextMeshProUGUI _labelBack;
	private bool _playAudio = false;
	private bool _enableInput = true;

	public LevelSelectListElementComponent(SelectModel dataIn) : base(dataIn, "LEVEL_SELECT_ELEMENT")
	{

	}

	public override void Cleanup()
	{
		if (_animationEventHandler != null)
		{
			_animationEventHandler.animationEvent -= _HandleAnimationEvent;
		}

		base.Cleanup();
	}

	public override void SetSkin (GameObject skinIn)
	{
		base.SetSkin(skinIn);

		// The model must be an AbstractSinglePlayerGameModeModel, or the cast throws.
		_data = (AbstractSinglePlayerGameModeModel)data;

		_medal = skin.FindChildByNameRecursively("Medal");

		// _label is never assigned in this class, so names are written only if it was set
		// elsewhere, and _labelBack is then used without a check.
		if (_label != null)
		{
			_label.text = _data.name;
			_labelBack.text = _data.name;
		}

		GameObject objectToAnimate = skin.FindChildByName("LevelSelectElement");
		_selected = skin.FindChildByNameRecursively("Selected");
		GameObject image = skin.FindChildByNameRecursively("Image");
		GameObject wizardContainer = skin.FindChildByNameRecursively("Wizard/Container");
		GameObject indexContainer = objectToAnimate.FindChildByName("Text");
		
		_spawnStars = skin.FindChildByNameRecursively("SpawnStars");

		_animator = objectToAnimate.GetComponent<Animator>();
		_animationEventHandler = objectToAnimate.GetComponent<AnimationEventHandler>();
		_animationEventHandler.animationEvent += _HandleAnimationEvent;

		string elementBackgroundRes = null;
		string wizardSkinRes = null;

		TextMeshProUGUI indexLabel = indexContainer.FindChildByName("Text").GetComponent<TextMeshProUGUI>() as TextMeshProUGUI;
		indexLabel.text = ((AbstractSinglePlayerGameModeModel)data).index.ToString();

		// Race and survival models get their own prefabs; any other model type falls back to the
		// puzzle prefabs.
		if (data is SinglePlayerRaceGameModeModel)
		{
			elementBackgroundRes = "RACE_ELEMENT_BACKGROUND";
			wizardSkinRes = "RACE_ELEMENT_WIZARD";
		}
		else if (data is SinglePlayerSurvivalGameModeModel)
		{
			elementBackgroundRes = "SURVIVAL_ELEMENT_BACKGROUND";
			wizardSkinRes = "SURVIVAL_ELEMENT_WIZARD";
		}
		else
		{
			elementBackgroundRes = "PUZZLE_ELEMENT_BACKGROUND";
			wizardSkinRes = "PUZZLE_ELEMENT_WIZARD";
		}

		Singleton<ResourceManager>.instance.InstantiateByName(elementBackgroundRes, Vector3.zero, image);
		_wizard = Singleton<ResourceManager>.instance.InstantiateByName(wizardSkinRes, Vector3.zero, wizardContainer);

		// Levels already seen as completed jump straight to the finished pose instead of replaying
		// the unlock.
		if (_data.progressModel.seenState == "COMPLETED")
		{
			_animator.Play("ItemDone");
		}

		// Needed again because the base SetSkin rendered before _wizard existed, and that render
		// did nothing.
		_UpdateView();
	}

	/// <summary>
	/// playAudio is kept for the SPAWN_STARS event later in the animation. Completed levels show
	/// the medal and play "ItemCompleted", so animationComplete waits for the SHOW_MEDAL_COMPLETE
	/// event; otherwise it is raised before this returns.
	/// </summary>
	public void AnimateUnlock(bool playAudio)
	{
		_playAudio = playAudio;

		if (_data.progressModel.state.value == "COMPLETED")
		{
			_medal.SetActive(true);
			_animator.Play("ItemCompleted");
		}
		else
		{
			_OnAnimationComplete();
		}
	}

	protected override void _UpdateView()
	{
		// _wizard is null until SetSkin has created it, which makes the render triggered from the
		// base SetSkin a no-op.
		if (_wizard != null)
		{
			if (selected)
			{
				_wizard.SetActive(true);
				_selected.SetActive(_enableInput);

				if (_data.progressModel.seenState != "COMPLETED")
				{
					// Layer -1 and time 0 restart ShowWizard from the beginning each time a
					// selected entry is rendered, unless the level was already seen as completed.
					_animator.Play("ShowWizard", -1, 0);
				}
			}
			else
			{
				// Unselected entries keep the wizard visible only when the progress state is
				// completed.
				if (_data.progressModel.state.value == "COMPLETED")
				{
					_wizard.SetActive(true);
				}
				else
				{
					_wizard.SetActive(false);
				}

				_selected.SetActive(false);
			}
		}
	}

	private void _OnAnimationComplete()
	{
		if (animationComplete != null)
		{
			animationComplete(this);
		}
	}

	private void _HandleAnimationEvent(string eventName)
	{
		if (eventName == _SPAWN_STARS)
		{
			// Stars and sounds need the "SpawnStars" child; without it the event does nothing.
			if (_spawnStars != null)
			{
				if (_playAudio)
				{
					new AudioEffect("SFX_BRICK_PLACED_HEAVY", 1f, 0f, 1f, false, false, true, true).Start();
					new AudioEffect("SFX_WINNER", 1f, 0.15f, 1f, false, false, true, true).Start();
				}

				_spawnStars.GetComponent<ParticleSystem>().Play();
			}
		}
		else if (eventName == _SHOW_MEDAL_COMPLETE)
		{
			_OnAnimationComplete();
		}
	}

	private void _SetEnableInput(bool val)
	{
		_enableInput = val;
		_UpdateView();
	}
}
