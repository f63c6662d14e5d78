/*
 * Assembles a wizard's HUD views from whichever data models the game model holds. Rank and health
 * are optional, the light spell view is always built, and the dark spell view is built only when a
 * SPELL_DARK model exists; otherwise its container is hidden. Update and Hide fan out to each view
 * present, null-checking the optional ones. SetControllerId shows or hides the button hints over
 * both spell clouds and gives them animators taken from the controller's input view profile.
 */
using UnityEngine;
using InControl;

public class WizardHUD : AbstractWizardHUD, ICleanup, IUpdatable {
	public WizardSpellView spellView;
	public WizardSpellView spellViewDark;
	public WizardHealthView healthView;
	public WizardRankView rankView;
	
	AbstractWizard _wizard;

	GameObject _bottomHUDContainer;
	GameObject _spellContainer;
	GameObject _spellContainerDark;

	string _controllerId;

	public WizardHUD(AbstractWizard wizard, GameModel gameModel, bool instantUpdate = false) {
		_wizard = wizard;
		// Registers this HUD on the wizard so the wizard can reach it.
		_wizard.wizardHUD = this;
		_bottomHUDContainer = _wizard.FindChildByName("BottomHUDContainer");

		if (gameModel.ContainsDataModel("RANK")) {
			rankView = new WizardRankView(gameModel.GetDataModel<DataModelInt>("RANK"), _bottomHUDContainer);
		}

		if (gameModel.ContainsDataModel("HEALTH")) {
			DataModelBool invincibleModel = null;
			// The invincibility model is optional and is passed as null when absent.
			if (gameModel.ContainsDataModel("WIZARD_INVINCIBLE")) {
				invincibleModel = gameModel.GetDataModel<DataModelBool>("WIZARD_INVINCIBLE");
			}
			healthView = new WizardHealthView(gameModel.GetDataModel<DataModelInt>("HEALTH"), _bottomHUDContainer, invincibleModel, instantUpdate);
		}

		_spellContainer = _wizard.FindChildByName("SpellCloudContainer");
		_spellContainerDark = _wizard.FindChildByName("SpellCloudContainerDark");

		// SPELL is read without a ContainsDataModel check, so the game model must always provide
		// it.
		spellView = new WizardSpellView(gameModel.GetDataModel<DataModelString>("SPELL"), _spellContainer);

		if (gameModel.ContainsDataModel("SPELL_DARK")) {
			spellViewDark = new WizardSpellView(gameModel.GetDataModel<DataModelString>("SPELL_DARK"), _spellContainerDark);
		} else {
			_spellContainerDark.SetActive(false);
		}
	}

	public override void Cleanup() {
		spellView.Cleanup();
		if (healthView != null) {
			healthView.Cleanup();
		}
	}

	public void SetControllerId (string controllerId) {
		_controllerId = controllerId;

		// Without a gamepad the button hint objects are hidden until a later controller shows them again.
		if (_controllerId == "NONE" || _controllerId == "KEYBOARD") {
			_RemoveButtonViews();
			return;
		}

		InputDevice device = MonoBehaviourSingleton<ControllerManager>.instance.GetDeviceForControllerId(_controllerId);
		if (device != null) {
			// The device name selects the profile; with no device for the id, the profile looked
			// up by 0 is used.
			_SetupButtonViews(Singleton<InputViewManager>.instance.GetInputViewProfile(device.Name, true));
			return;
		}

		_SetupButtonViews(Singleton<InputViewManager>.instance.GetInputViewProfile(0));
	}

	public override void Update () {
		spellView.Update();
		if (spellViewDark != null) {
			spellViewDark.Update();
		}
		if (healthView != null) {
			healthView.Update();
		}
	}

	public void Hide() {
		if (healthView != null) {
			healthView.Hide(false);
		}
		spellView.Hide(false);
		if (spellViewDark != null) {
			spellViewDark.Hide(false);
		}
		if (rankView != null) {
			rankView.Hide(false);
		}
	}

	private void _SetupButtonViews(InputViewProfile inputViewProfile) {
		// A null profile leaves the indicators as they were, for example still hidden after a
		// keyboard id.
		if (inputViewProfile != null) {

			GameObject buttonContainer = _wizard.FindChildByName("SpellCloudContainer/SpellCloud/SpellButtonIndicator");
			buttonContainer.SetActive(true);
			// The animator controller comes from a resource named by the profile; the light and
			// dark clouds each get their own controller.
			buttonContainer.GetComponent<Animator>().runtimeAnimatorController = (RuntimeAnimatorController)Singleton<ResourceManager>.instance.GetRawByName(inputViewProfile.wizardHUDLightAnimator);

			GameObject darkButtonContainer = _wizard.FindChildByName("SpellCloudContainerDark/SpellCloud/SpellButtonIndicator");
			darkButtonContainer.SetActive(true);
			darkButtonContainer.GetComponent<Animator>().runtimeAnimatorController = (RuntimeAnimatorController)Singleton<ResourceManager>.instance.GetRawByName(inputViewProfile.wizardHUDDarkAnimator);
		}
	}

	/// <summary>
	/// Both indicators are looked up even without a dark spell, because that container was only
	/// deactivated, not removed.
	/// </summary>
	private void _RemoveButtonViews() {
		GameObject buttonContainer = _wizard.FindChildByName("SpellCloudContainer/SpellCloud/SpellButtonIndicator");
		buttonContainer.SetActive(false);

		GameObject darkButtonContainer = _wizard.FindChildByName("SpellCloudContainerDark/SpellCloud/SpellButtonIndicator");
		darkButtonContainer.SetActive(false);
	}
}
