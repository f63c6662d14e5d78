/*
 * Runs a single-player picker for a character and a brick pack. It uses a shared mask material for
 * wizard items and its own tuned copy for brick pack items. `SetCharacterSelected` and
 * `SetBrickPackSelected` only act when the value changes; they mark the current item ready, play
 * audio and raise events on selection, then `_UpdatePanels` leaves only the panel for the current
 * step scrollable. Mouse-over handlers move the selection back to the hovered panel's step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SinglePlayerSelect : AbstractPlayerSlotComponent {

  // CONSTANTS

  private const int _HORIZONTAL_SPACING = 400;


  // ATTRIBUTES

  public bool hasCharacterSelected = false;
  public bool hasBrickPackSelected = false;

  private Material _materialWizards;
  private Material _materialBrickPacks;

  private Animator _wizardAnimator;

  private InputActionLayer _inputLayer;

  public bool tweenActive {
    get {
      return _characterScrollPanel.tweenActive;
    }
  }

  public SinglePlayerSelect() : base(_HORIZONTAL_SPACING) {
    // Starts with the first character as the current one.
    _selectedCharacterIndex = 0;
  }


  // CLEANUP

  protected override void _Cleanup() {
    // Only the copy made in `_Init` is destroyed; the wizard material comes from the resource
    // manager and is shared.
    if (_materialBrickPacks != null) {
      UnityEngine.Object.Destroy(_materialBrickPacks);
    }

    base._Cleanup();
  }


  protected override void _Init(GameObject skin) {
    _materialWizards = (Material)Singleton<ResourceManager>.instance.GetRawByName("SINGLE_PLAYER_SELECT_MASK_MATERIAL");
    // The brick pack material is a copy, so changing its ramp and edge leaves the shared wizard
    // material unchanged.
    _materialBrickPacks = UnityEngine.Object.Instantiate(_materialWizards);
    _materialBrickPacks.SetFloat("_RampSize", 0.05f);
    _materialBrickPacks.SetFloat("_EdgePosition", 0.35f);

    _characterScrollPanel.enabled = true;

    _UpdateView();
  }


  public void SetCharacterSelected(bool value) {
    if (hasCharacterSelected != value) {
      hasCharacterSelected = value;

      CharacterScrollPanelItemRenderer tempCharacterItemRenderer =
        (CharacterScrollPanelItemRenderer)_characterScrollPanel.GetCurrentItemRenderer();

      tempCharacterItemRenderer.SetReady(value);

      if (value) {
        SpeechAudioStruct sp = Singleton<SpeechAudioManager>.instance.GetRandomSpeechAudio("CHEER", _selectedCharacter.wizardId);  
        new LocalAudioEffect(sp.resource, sp.volume, 0f, sp.pitch).Start();

        _currentPlayerReadyAnimator.Play(MOVE_IN);

        _OnCharacterSelected();
      }

      _UpdatePanels();
    }
  }

  public void SetBrickPackSelected(bool value) {
    if (hasBrickPackSelected != value) {
      hasBrickPackSelected = value;

      BrickPackScrollPanelItemRenderer tempBrickPackItemRenderer = 
        (BrickPackScrollPanelItemRenderer)_brickPackScrollPanel.GetCurrentItemRenderer();

      tempBrickPackItemRenderer.SetReady(value);

      if (value) {
        new LocalAudioEffect("SFX_BRICK_PLACED_").Start();
        // The integer overload of `Random.Range` excludes the maximum, so the number is 1, 2 or 3.
        // The clip name is the prefix, the brick pack id and that number joined together, and it
        // plays only if such a resource exists.
        int randomNumber = UnityEngine.Random.Range(1, 4);
        string brickPackId = ((BrickPackModel)_brickPackScrollPanel.selectedValue).brickPackId;

        if (Singleton<ResourceManager>.instance.ResourceExists("SFX_BRICK_PLACED_" + brickPackId + randomNumber)) { 
          new LocalAudioEffect("SFX_BRICK_PLACED_" + brickPackId + randomNumber).Start();
        }

        _OnBrickPackSelected();
      }

      _UpdatePanels();
    }
  }

  /// <summary>
  /// Reapplies the materials to every item renderer, including renderers created after `_Init`.
  /// </summary>
  protected override void _UpdateView() {
    if (_characterScrollPanel != null) {
      List<ScrollPanelItemRenderer> itemRenderers = _characterScrollPanel.GetItemRenderers();
      foreach (ScrollPanelItemRenderer renderer in itemRenderers) {
        CharacterScrollPanelItemRenderer characterItemRenderer = renderer as CharacterScrollPanelItemRenderer;

        characterItemRenderer.SetMaterial(_materialWizards);
      }
    }

    if (_brickPackScrollPanel != null) {
      List<ScrollPanelItemRenderer> itemRenderers = _brickPackScrollPanel.GetItemRenderers();
      foreach (ScrollPanelItemRenderer renderer in itemRenderers) {
        BrickPackScrollPanelItemRenderer brickPackItemRenderer = renderer as BrickPackScrollPanelItemRenderer;

        brickPackItemRenderer.SetMaterial(_materialBrickPacks);
      }
    }
  }

  private void _UpdatePanels() {
    // At most one panel scrolls at a time: characters before one is chosen, then brick packs until
    // one is chosen.
    _characterScrollPanel.enabled = (!hasCharacterSelected);
    _brickPackScrollPanel.enabled = (hasCharacterSelected && !hasBrickPackSelected);
  }
    
  protected override Type _GetCharacterScrollPanelItemType() {
    return typeof(CharacterScrollPanelItemRendererSinglePlayer);
  }

  protected override Type _GetBrickScrollPanelItemType() {
    return typeof(BrickPackScrollPanelItemRendererSinglePlayer);
  }

  protected override void _HandleCharacterMouseOver() {
    base._HandleCharacterMouseOver();
    this.SetCharacterSelected(false);
    this.SetBrickPackSelected(false);
  }

  protected override void _HandleBrickPackMouseOver() {
    base._HandleBrickPackMouseOver();
    this.SetCharacterSelected(true);
    this.SetBrickPackSelected(false);
  }

  protected override void _HandleCharacterChanged(SelectModel obj, int index) {
    base._HandleCharacterChanged(obj, index);

    _selectedCharacter = obj as CharacterModel;

    _UpdateView();
  }

  protected override void _HandleCharacterSelected(SelectModel obj, int index, string controller) {
    
  }

  protected override void _HandleBrickPackChanged(SelectModel brickPack, int index) {
    base._HandleBrickPackChanged(brickPack, index);

    _UpdateView();
  }

  protected override void _HandleBrickPackSelected(SelectModel brickPack, int index, string controllerId) {

  }
}
