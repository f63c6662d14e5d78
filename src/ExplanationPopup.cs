/*
 * Shows one registered explanation as an animated popup with title, subtitle, image and, when
 * enabled, a difficulty block with image, name, subtitle and spell icons. Each element slides in
 * from 1500 units below with staggered delays. Only after the last tween completes does the popup
 * show its continue and disable prompts and start listening for input and clicks. Any listed
 * player's CONTINUE or a click closes it, and INVITE also turns explanations off; closing slides
 * the same elements out upward.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;

public class ExplanationPopup : BasePopup
{
	private ExplanationStruct _explanationStruct;
	private TextMeshProUGUI _title;
	private TextMeshProUGUI _subTitle;
	private GameObject _image;
	private GameObject _difficulty;
	private GameObject _difficultyImage;
	private TextMeshProUGUI _difficultyTitle;
	private TextMeshProUGUI _difficultySubtitle;
	private GameObject _lightSpellIcon;
	private GameObject _darkSpellIcon;
	private GameObject _continue;
	private GameObject _disableExplanations;
	private List<AbstractGameController> _gameControllers;
	private MouseEventHandler _mouseEventHandler;

	public ExplanationPopup(string explanationId, List<AbstractGameController> gameControllers) : base("EXPLANATION_POPUP", true, false)
	{
		_showCursor = false;

		// The id must be registered with ExplanationManager, because a null result makes the text
		// setup below throw.
		_explanationStruct = Singleton<ExplanationManager>.instance.GetExplanation (explanationId);

		_title = WBTools.FindChildByName (_container, "Title").GetComponent<TextMeshProUGUI>();
		_subTitle = WBTools.FindChildByName (_container, "Subtitle").GetComponent<TextMeshProUGUI>();
		_image = WBTools.FindChildByName (_container, "ModeImageContainer");
		_continue = WBTools.FindChildByName (_container, "Continue");
		// Both prompts stay hidden until the intro finishes, when _HandleInComplete reveals them.
		_continue.SetActive (false);
		_difficulty = WBTools.FindChildByName (_container, "Difficulty");
		_difficultyImage = WBTools.FindChildByName (_difficulty, "DifficultyImageContainer");
		_difficultyTitle = WBTools.FindChildByName (_difficulty, "DifficultyTitle").GetComponent<TextMeshProUGUI> ();
		_difficultySubtitle = WBTools.FindChildByName (_difficulty, "DifficultySubtitle").GetComponent<TextMeshProUGUI> ();
		_lightSpellIcon = WBTools.FindChildByName (_difficulty, "LightSpells");
		_darkSpellIcon = WBTools.FindChildByName (_difficulty, "DarkSpells");
		_disableExplanations = WBTools.FindChildByName (_container, "DisableExplanations");
		_disableExplanations.SetActive (false);

		_title.text = LanguageManager.Gets (_explanationStruct.title);
		_subTitle.text = LanguageManager.Gets (_explanationStruct.subtitle);
		Singleton<ResourceManager>.instance.InstantiateByName (_explanationStruct.image, Vector3.zero, _image);

		if (_explanationStruct.showDifficulty) 
		{
			// The difficulty string picks the image prefab by suffix and also picks the localized
			// name. Only EASY, NORMAL and PRO set a title; any other value leaves the skin's text
			// as it is.
			if (!string.IsNullOrEmpty (_explanationStruct.difficulty)) 
			{
				Singleton<ResourceManager>.instance.InstantiateByName ("EXPLANATION_DIFFICULTY_IMAGE_"+_explanationStruct.difficulty, Vector3.zero, _difficultyImage);
			}
			if (_explanationStruct.whiteMagic != null) 
			{
				Singleton<ResourceManager>.instance.InstantiateByName (_explanationStruct.whiteMagic, Vector3.zero, _lightSpellIcon);
			}
			if (_explanationStruct.darkMagic != null) 
			{
				Singleton<ResourceManager>.instance.InstantiateByName (_explanationStruct.darkMagic, Vector3.zero, _darkSpellIcon);
			}
			if (_explanationStruct.difficulty == "EASY") 
			{
				_difficultyTitle.text = LanguageManager.Gets ("DIFFICULTY_EASY");
			}
			if (_explanationStruct.difficulty == "NORMAL") 
			{
				_difficultyTitle.text = LanguageManager.Gets ("DIFFICULTY_NORMAL");
			}
			if (_explanationStruct.difficulty == "PRO") 
			{
				_difficultyTitle.text = LanguageManager.Gets ("DIFFICULTY_PRO");
			}
			// A null subtitle blanks the field instead of being looked up.
			if(_explanationStruct.difficultySubtitle != null)
			{
				_difficultySubtitle.text = LanguageManager.Gets (_explanationStruct.difficultySubtitle);
			}
			else
			{
				_difficultySubtitle.text = string.Empty;
			}
		} 
		else
		{
			_difficulty.SetActive (false);
		}

		_gameControllers = gameControllers;
	}

	public override void Cleanup()
	{
		if(_inputLayer != null)
		{
			_inputLayer.action -= _HandleInput;
		}

		if(_mouseEventHandler != null)
		{
			_mouseEventHandler.click -= _HandlePopupClicked;
		}

		DoTweenUtil.CleanupTweens (this);

		base.Cleanup();
	}

	protected override void _Open()
	{
		// Delays rise from 0.1 to 0.5 seconds so elements arrive from top to bottom. The dark
		// spell icon is among the last to finish and carries the completion callback.
		_MoveInFromBottom (_title.gameObject, 0.1f);
		_MoveInFromBottom (_subTitle.gameObject, 0.2f);
		_MoveInFromBottom (_image, 0.3f);

		// Difficulty elements are animated even when the difficulty block is hidden.
		_MoveInFromBottom (_difficultyImage, 0.4f);
		_MoveInFromBottom (_difficultyTitle.gameObject, 0.4f);
		_MoveInFromBottom (_difficultySubtitle.gameObject, 0.4f);
		_MoveInFromBottom (_lightSpellIcon, 0.5f);
		_MoveInFromBottom (_darkSpellIcon, 0.5f, _HandleInComplete);
	}

	protected override void _Close()
	{
		_MoveOutToTop (_title.gameObject, 0.1f);
		_MoveOutToTop (_subTitle.gameObject, 0.2f);
		_MoveOutToTop (_image, 0.3f);

		_MoveOutToTop (_difficultyImage, 0.4f);
		_MoveOutToTop (_difficultyTitle.gameObject, 0.4f);
		_MoveOutToTop (_difficultySubtitle.gameObject, 0.4f);
		_MoveOutToTop (_lightSpellIcon, 0.5f);
		// The base class's _HandleOutComplete runs when the last element has left.
		_MoveOutToTop (_darkSpellIcon, 0.5f, _HandleOutComplete);
	}

	private void _MoveInFromBottom(GameObject element, float delay, TweenCallback onComplete = null)
	{
		RectTransform rectTransform = (RectTransform)element.GetComponent<RectTransform> ();
		Vector2 anchoredPos = rectTransform.anchoredPosition;

		// Moves the element 1500 units down first, then tweens it back to its laid-out position
		// over 0.5 seconds after the delay. The tween is registered under this popup so
		// DoTweenUtil.CleanupTweens in Cleanup covers it.
		rectTransform.anchoredPosition = anchoredPos + new Vector2 (0, -1500);
		Tweener tween = rectTransform.DOAnchorPos (anchoredPos, 0.5f).SetDelay (delay);
		if (onComplete != null) 
		{
			tween.OnComplete (onComplete);
		}
		DoTweenUtil.AddTween (this, tween);
	}

	private void _MoveOutToTop(GameObject element, float delay, TweenCallback onComplete = null)
	{
		RectTransform rectTransform = (RectTransform)element.GetComponent<RectTransform> ();
		// Targets 1500 units above the current position, with no jump first.
		Vector2 anchoredPos = rectTransform.anchoredPosition + new Vector2 (0, 1500);

		Tweener tween = rectTransform.DOAnchorPos (anchoredPos, 0.5f).SetDelay (delay);
		if (onComplete != null) 
		{
			tween.OnComplete (onComplete);
		}
		DoTweenUtil.AddTween (this, tween);
	}

	private void _HandleInput(string actionId, float value)
	{
		foreach(AbstractGameController controller in _gameControllers)
		{
			// Action ids carry the controller id as a suffix, so each listed controller is
			// checked; for example, a controller with id 1 matches CONTINUE1.
			if(actionId == "CONTINUE" + controller.id && value > 0)
			{
				// The handler is removed before Close, but this call's loop still checks the
				// remaining controllers.
				_inputLayer.action -= _HandleInput;
				Close ();
			}

			// INVITE only counts while explanations are enabled. It disables them globally and
			// copies the new value into the player stats model loaded under key PS.
			if(Singleton<ExplanationManager>.instance.explanationsEnabled && actionId == "INVITE" + controller.id && value > 0)
			{
				Singleton<ExplanationManager>.instance.explanationsEnabled = false;
				PlayerStats playerStats = Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats> ("PS");
				playerStats.explanationsEnabled = Singleton<ExplanationManager>.instance.explanationsEnabled;

				_inputLayer.action -= _HandleInput;
				Close ();
			}
		}
	}

	protected override void _HandleInComplete()
	{
		_continue.SetActive (true);

		// The disable prompt is offered only while explanations are still on.
		if (Singleton<ExplanationManager>.instance.explanationsEnabled) 
		{
			_disableExplanations.SetActive (true);
		}

		_inputLayer.action += _HandleInput;

		// Click handling is added to the popup skin only now, after the intro has finished.
		_mouseEventHandler = skin.AddComponent<MouseEventHandler> ();
		_mouseEventHandler.click += _HandlePopupClicked;
	}

	private void _HandlePopupClicked()
	{
		// Unsubscribes first so further clicks do not call Close again.
		_mouseEventHandler.click -= _HandlePopupClicked;
		Close ();
	}
}
