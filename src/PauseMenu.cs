/*
 * Builds and drives the in-game pause popup. The constructor instantiates the background skin and
 * the menu list, then leaves them inactive and fully transparent. Enable shows the popup, lowers
 * the music, pauses sound effects and rumble, builds a controls panel for the pausing device and
 * fades in; only when the fade-in completes does it subscribe to the UI input layer. A menu pick
 * or a pause press goes through _Disable, which restores audio, rumble and cursor at once, then
 * fades out, deactivates the skin and raises the chosen event. Cleanup tears everything down and
 * destroys the skin, after a fade-out if it is still visible.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;
using UnityEngine.UI;
using InControl;

public class PauseMenu : ICleanup {
	const int _CONTROLS_PANEL_WIDTH = 500;
	/// <summary>
	/// Music is only ever lowered to this level, never raised to it; see the check in Enable.
	/// </summary>
	const float _PAUSE_AUDIO_VOLUME = 0.05f;

	GameObject _popupCanvas;
	GameObject _popupSkin;

	CanvasGroup _canvasGroup;
	Tweener _fadeTween;

	ListSelectComponent _listSelect;

	const string RESUME = "RESUME";
	const string RETRY = "RETRY";
	const string QUIT = "QUIT";

	InputActionLayer _inputLayer;

	public event Action quitGame;
	public event Action resumeGame;
	public event Action retryGame;

	public bool enabled { get; private set; }

	/// <summary>
	/// Music volume captured in Enable and written back in _Disable.
	/// </summary>
	float _currentMusicVolume;

	/// <summary>
	/// Controllers whose pause action closes the menu. It is set in Enable and read by
	/// _HandleGameAction, so input must not arrive before Enable has run.
	/// </summary>
	List<string> _controllerIDs;

	ControlsExplanationComponent _controlsExplanationComponent;

	public PauseMenu(bool allowRetry) {
		_popupCanvas = GameObject.Find("Popup UI");
		_popupSkin = Singleton<ResourceManager>.instance.InstantiateByName("PAUSE_BACKGROUND", Vector3.zero, _popupCanvas);
		_canvasGroup = _popupSkin.GetComponent<CanvasGroup>();
		_canvasGroup.alpha = 0f;

		List<SelectModel> selectModels = new List<SelectModel>();
		selectModels.Add(new MenuItemSelectModel(RESUME, "PAUSE_ITEM_RESUME"));
		// Without retry the entry is left out entirely, so QUIT sits at index 1 instead of 2;
		// picks are matched by id, so the handlers are unaffected.
		if (allowRetry) {
			selectModels.Add(new MenuItemSelectModel(RETRY, "PAUSE_ITEM_RETRY"));
		}
		selectModels.Add(new MenuItemSelectModel(QUIT, "PAUSE_ITEM_QUIT"));

		_listSelect = new ListSelectComponent(selectModels, _popupSkin.FindChildByName("Container/MenuContainer"), new Vector3(0f, 0f), typeof(PopupListSelectElementComponent), false, 13, 60, 260);

		_listSelect.select += _HandleMenuItemSelected;
		_listSelect.Update();

		// The skin starts inactive at alpha 0, so the first fade-in always begins from
		// transparent.
		_popupSkin.SetActive(false);
		enabled = false;
	}

	public void Cleanup() {
		AudioListener.volume = 1; // unmute . . oops
		_CleanupTweener();
		_ClearInputLayer();

		if (_listSelect != null) {
			_listSelect.select -= _HandleMenuItemSelected;
		}

		// A visible skin is faded out with forceTween, because enabled may already be false, and
		// is destroyed in the fade callback; a hidden skin is destroyed at once.
		if (_popupSkin.activeSelf) {
			_Disable(_FinalCleanup, true);
		} else {
			_FinalCleanup();
		}

		if (_controlsExplanationComponent != null) {
			_controlsExplanationComponent.Cleanup();
		}
	}

	private void _CleanupTweener() {
		if (_fadeTween != null && _fadeTween.IsActive()) {
			_fadeTween.Kill();
		}
		_fadeTween = null;
	}

	public void Update() {
	}

	public void Enable(string controllerId, List<string> controllerIds) {
		if (!enabled) {
			_popupSkin.SetActive(true);
			MonoBehaviourSingleton<RumbleManager>.instance.Pause();

			_controllerIDs = controllerIds;

			InputViewProfile inputViewProfile = null;

			// When the id maps to no device, the profile is looked up by 0 instead of by device
			// name.
			InputDevice device = MonoBehaviourSingleton<ControllerManager>.instance.GetDeviceForControllerId(controllerId);
			if (device != null) {
				inputViewProfile = Singleton<InputViewManager>.instance.GetInputViewProfile(device.Name, true);
			} else {
				inputViewProfile = Singleton<InputViewManager>.instance.GetInputViewProfile(0);
			}

			// A panel left from an earlier pause is cleaned up first, since the pausing device and
			// its profile may differ this time.
			if (_controlsExplanationComponent != null) {
				_controlsExplanationComponent.Cleanup();
			}

			if (inputViewProfile.type == InputViewProfile.KEYBOARD) {
				_controlsExplanationComponent = new ControlsExplanationComponentKeyboard(_popupSkin.FindChildByName("Container/ControlsExplanationContainer"), _CONTROLS_PANEL_WIDTH);
			} else {
				_controlsExplanationComponent = new ControlsExplanationComponent(_popupSkin.FindChildByName("Container/ControlsExplanationContainer"), inputViewProfile, _CONTROLS_PANEL_WIDTH);
			}

			_currentMusicVolume = MonoBehaviourSingleton<AudioManager>.instance.musicVolume;
			// This only lowers the music: at volume 0.8 it drops to 0.05 and 0.8 is restored
			// later, while at 0.03 it stays untouched and 0.03 is written back.
			if (_PAUSE_AUDIO_VOLUME < _currentMusicVolume) {
				MonoBehaviourSingleton<AudioManager>.instance.PauseMusicVolumeTween();
				MonoBehaviourSingleton<AudioManager>.instance.musicVolume = _PAUSE_AUDIO_VOLUME;
			}
			MonoBehaviourSingleton<AudioManager>.instance.PauseAllSfx();

			_listSelect.Select(0);
			_listSelect.Update();

			_CleanupTweener();
			// SetUpdate(true) runs the fade on unscaled time, so it still moves if the game is
			// frozen through timeScale.
			_fadeTween = _canvasGroup.DOFade(1f, 0.3f).OnComplete(_HandleFadeInFinished).SetUpdate(true);
			enabled = true;
			Cursor.visible = true;
			
            // The layer is created now, but the handler is attached only after the fade-in, so
            // input is ignored while the menu appears.
            _inputLayer = Singleton<InputActionManager>.instance.GetNewInputLayer(InputActionLayerType.UI);
		}
	}

	public void Disable() {
		_Disable(null);
	}

	private void _Disable(Action action, bool forceTween = false) {
		// forceTween lets Cleanup fade out a skin even when the menu is already disabled; the
		// callback deactivates the skin and then runs action.
		if (enabled || forceTween) {
			_CleanupTweener();
			_fadeTween = _canvasGroup.DOFade(0f, 0.3f).OnComplete(delegate() { _HandleFadeOutFinished(action); }).SetUpdate(true);
		}
		// Audio, rumble and cursor are restored immediately rather than after the fade, so the
		// game is audible again while the popup fades out.
		if (enabled) {
			MonoBehaviourSingleton<RumbleManager>.instance.UnPause();
			enabled = false;
			MonoBehaviourSingleton<AudioManager>.instance.musicVolume = _currentMusicVolume;
			MonoBehaviourSingleton<AudioManager>.instance.UnpauseMusicVolumeTween();
			MonoBehaviourSingleton<AudioManager>.instance.ResumeAllSfx();
			Cursor.visible = false;
			_ClearInputLayer();
		}
	}

	private void _ClearInputLayer() {
		if (_inputLayer != null) {
			_inputLayer.action -= _HandleGameAction;
			// During teardown the manager may already be gone; in that case only the handler is
			// detached.
			if (Singleton<InputActionManager>.exists) {
                Singleton<InputActionManager>.instance.ClearInputLayer(_inputLayer);
			}
			_inputLayer = null;

		}
	}

	private void _FinalCleanup() {
		GameObject.Destroy(_popupSkin);
	}

	private void _OnQuitGame() {
		if (quitGame != null) {
			quitGame();
		}
	}

	private void _OnResumeGame() {
		if (resumeGame != null) {
			resumeGame();
		}
	}

	private void _OnRetryGame() {
		if (retryGame != null) {
			retryGame();
		}
	}

	void _HandleGameAction(string actionID, float value) {
		// Pause ids are "PAUSE" plus the controller id, so id "1" gives "PAUSE1". A pause from any
		// listed controller resumes the game, and every other action goes to the list.
		foreach (string id in _controllerIDs) {
			string pauseActionId = "PAUSE" + id;
			if (_popupSkin.activeSelf && actionID == pauseActionId) {
				_Disable(_OnResumeGame);
				return;
			}
		}

		_listSelect.ReceiveGameAction(actionID, value, _controllerIDs);
	}

	private void _HandleFadeInFinished() {
		_listSelect.Update();
		// If _Disable runs during the fade-in, it kills this tween without completing it, so this
		// handler never attaches to an already cleared layer.
		_inputLayer.action += _HandleGameAction;
	}

	private void _HandleFadeOutFinished(Action action) {
		_popupSkin.SetActive(false);
		if (action != null) {
			action();
		}
	}

	/// <summary>
	/// The ids are distinct, so at most one branch runs, and its event is raised only after the
	/// fade-out.
	/// </summary>
	private void _HandleMenuItemSelected(SelectModel selectModel, string controllerId) {
		if (selectModel.id == RETRY) {
			_Disable(_OnRetryGame);
		}
		
		if (selectModel.id == RESUME) {
			_Disable(_OnResumeGame);
		}
		
		if (selectModel.id == QUIT) {
			_Disable(_OnQuitGame);
		}
	}
}
