/*
 * Manages one player slot's two horizontal scroll panels, one listing characters and one listing
 * brick packs, both built from the lists held by the manager singletons. Init first tears down any
 * earlier state and turns the given wizard and brick pack ids into starting indices. It then
 * builds both panels and subscribes to the store-return event, and only after that runs the
 * subclass hook _Init. Each panel's change event records the new index and item renderer, while
 * selection and mouse-over events pass through virtual handlers that subclasses can override.
 * Returning from the store rebuilds both panels from scratch, and Cleanup releases the panels and
 * every subscription.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public abstract class AbstractPlayerSlotComponent {
    protected const string MOVE_OUT = "MoveOut";
    protected const string MOVE_IN = "MoveIn";

    /// <summary>
    /// Parameterless events raised by the protected _On... helpers; nothing in this class raises
    /// characterSelected or brickPackSelected itself.
    /// </summary>
    public event Action characterSelected;
    public event Action brickPackSelected;

    public event Action characterMouseOver;
    public event Action brickPackMouseOver;

    /// <summary>
    /// Models handed to the scroll panels, kept in the same order as the managers' available lists
    /// so an index here matches an index there.
    /// </summary>
    protected List<SelectModel> _availableCharacters;
    protected List<SelectModel> _availableBrickPacks;

    protected ScrollPanelComponent _characterScrollPanel;
    protected ScrollPanelComponent _brickPackScrollPanel;

    protected CharacterModel _selectedCharacter;
    protected BrickPackModel _selectedBrickPack;

    protected CharacterScrollPanelItemRenderer _selectedCharacterItem;
    protected BrickPackScrollPanelItemRenderer _selectedBrickPackItem;

    protected GameObject _characterPanel;
    protected GameObject _brickPackPanel;

    /// <summary>
    /// Indices into the two available lists; they start at 0, Init may move them to match the given
    /// ids, and the change handlers keep them current.
    /// </summary>
    protected int _selectedCharacterIndex;
    protected int _selectedBrickPackIndex;

    protected string _controllerId;

    private int _horizontalSpacing;

    /// <summary>
    /// A negative wizard id means no preferred character; a null brick pack id means no preferred
    /// pack.
    /// </summary>
    protected int _wizardId;
    protected string _brickPackId;

    /// <summary>
    /// Animators taken from the current character item's PlayerReady/Wizard and
    /// PlayerWaiting/Wizard children, fetched again on every character change.
    /// </summary>
    protected Animator _currentPlayerWaitingAnimator;
    protected Animator _currentPlayerReadyAnimator;

    /// <summary>
    /// True from the end of Init until the next Cleanup.
    /// </summary>
    protected bool _initialised;

    public AbstractPlayerSlotComponent(int horizontalSpacing) {
        _horizontalSpacing = horizontalSpacing;

        this._selectedCharacterIndex = 0;
        this._selectedBrickPackIndex = 0;
    }

    /// <summary>
    /// Reads and writes go through virtual accessors, so an override of _SetControllerId runs on
    /// every assignment, including the one inside Init.
    /// </summary>
    public string controllerID {
        get { return _GetControllerId(); }
        set { _SetControllerId(value); }
    }

    /// <summary>
    /// Can be called again: Cleanup runs first, releasing the old panels and the store subscription
    /// before new ones are made.
    /// </summary>
    public void Init(GameObject skin, string controllerIdIn, int wizardID, string brickPackId) {
        Cleanup();

        _availableCharacters = new List<SelectModel>();
        _availableBrickPacks = new List<SelectModel>();

        _wizardId = wizardID;
        _brickPackId = brickPackId;

        _characterPanel = WBTools.FindChildByName(skin, "CharacterPanel");
        _brickPackPanel = WBTools.FindChildByName(skin, "BrickPackPanel");

        // Must be set before the panels are built, because each panel receives a one-item list
        // holding this controller id and only listens to that controller.
        controllerID = controllerIdIn;

        // An id that is negative or unavailable leaves the index as it was (0 from the
        // constructor, or the value kept from an earlier Init). For example, available wizards [3,
        // 5, 7] with wizardID 5 gives index 1.
        if (_wizardId >= 0
                && Singleton<CharacterManager>.instance.availableCharacters.Contains(_wizardId)) {
            _selectedCharacterIndex = Singleton<CharacterManager>.instance.availableCharacters.IndexOf(_wizardId);
        }

        // Same rule for brick packs: a null or unknown id keeps the current index.
        if (_brickPackId != null
                && Singleton<BrickPackManager>.instance.availableBrickPacks.Contains(_brickPackId)) {
            _selectedBrickPackIndex = Singleton<BrickPackManager>.instance.availableBrickPacks.IndexOf(_brickPackId);
        }

        _InitCharacterPanel();
        _InitBrickPackPanel();

        // Subscribed only after the panels exist, because the handler tears them down and rebuilds
        // them.
        Singleton<DLCManager>.instance.returnFromStore += _HandleReturnFromStore;

        _initialised = true;
        // Runs last, so overrides see both panels built and _initialised already true.
        _Init(skin);
    }

    protected virtual void _Init(GameObject skin) {

    }

    protected virtual void _Cleanup() {

    }

    /// <summary>
    /// Forwards only to the character panel; the brick pack panel is not told.
    /// </summary>
    public void SelectCurrent(string controller) {
        _characterScrollPanel.SelectCurrent(controller);
    }

    /// <summary>
    /// Only drops the store subscription; the panels and their handlers stay alive.
    /// </summary>
    public void Disable() {
        if (Singleton<DLCManager>.exists) {
            Singleton<DLCManager>.instance.returnFromStore -= _HandleReturnFromStore;
        }
    }

    /// <summary>
    /// The subclass hook runs first, while both panels and the selected items still exist.
    /// </summary>
    public void Cleanup() {
        _Cleanup();

        _CleanupCharacterScrollPanel();
        _CleanupBrickPackScrollPanel();

        _initialised = false;

        if(_selectedCharacterItem != null) {
            _selectedCharacterItem.Cleanup();
            _selectedCharacterItem = null;
        }

        if (Singleton<DLCManager>.exists) {
            Singleton<DLCManager>.instance.returnFromStore -= _HandleReturnFromStore;
        }
    }

    /// <summary>
    /// Every handler is unsubscribed before the panel is cleaned and nulled, so a later rebuild
    /// does not leave a stale handler on the old panel.
    /// </summary>
    private void _CleanupCharacterScrollPanel() {
        if (_characterScrollPanel != null) {
            _characterScrollPanel.selected -= _HandleCharacterSelected;
            _characterScrollPanel.mouseOver -= _HandleCharacterMouseOver;
            _characterScrollPanel.change -= _HandleCharacterChanged;
            _characterScrollPanel.scrollMove -= _HandleScrollMoved;
            _characterScrollPanel.Cleanup();
            _characterScrollPanel = null;
        }
    }

    private void _CleanupBrickPackScrollPanel() {
        if (_brickPackScrollPanel != null) {
            _brickPackScrollPanel.selected -= _HandleBrickPackSelected;
            _brickPackScrollPanel.mouseOver -= _HandleBrickPackMouseOver;
            _brickPackScrollPanel.change -= _HandleBrickPackChanged;
            _brickPackScrollPanel.scrollMove -= _HandleScrollMoved;
            _brickPackScrollPanel.Cleanup();
            _brickPackScrollPanel = null;
        }
    }

    /// <summary>
    /// The panel's selected value is one of the models from _availableCharacters, hence the cast;
    /// this needs the panel to exist, so it must not be called after Cleanup.
    /// </summary>
    public CharacterModel GetCharacterModel() {
        return (CharacterModel)_characterScrollPanel.selectedValue;
    }

    public BrickPackModel GetBrickPackModel() {
        return (BrickPackModel)_brickPackScrollPanel.selectedValue;
    }

    protected void _OnCharacterSelected() {
        if (characterSelected != null)
            characterSelected();
    }

    protected void _OnBrickPackSelected() {
        if (brickPackSelected != null)
            brickPackSelected();
    }

    protected virtual void _UpdateView() {
    }

    /// <summary>
    /// Reads the wizard from the model at _selectedCharacterIndex rather than from the panel, then
    /// plays a random CHEER line for that wizard through the given user's controller; a null user
    /// plays nothing.
    /// </summary>
    protected void _PlaySelectAudio(IUser user) {
        if (user != null) {
            int characterId = ((CharacterModel)_availableCharacters[_selectedCharacterIndex]).wizardId;
            SpeechAudioStruct speechAudio = Singleton<SpeechAudioManager>.instance.GetRandomSpeechAudio("CHEER", characterId);
            var audio = new PS4ControllerAudioEffect(speechAudio.resource, speechAudio.volume, speechAudio.pitch);
            audio.SetUser(user);
            audio.Start();
        }
    }

    protected void _PlayBrickSelectAudio() {
        // The generic brick sound always plays; a pack-specific variation may also play on top of
        // it.
        new LocalAudioEffect("SFX_BRICK_PLACED_").Start();

        // Random.Range with ints excludes the upper bound, so idx is 1, 2 or 3.
        int idx = UnityEngine.Random.Range(1,4); //pick a number 1,2 or 3 for the variations
        string currentSelectedBrickPackId = GetBrickPackModel().brickPackId;

        // For example, pack "_DEFAULT_PACK" with idx 2 looks for
        // "SFX_BRICK_PLACED__DEFAULT_PACK2", and it plays only if that resource exists.
        if( Singleton<ResourceManager>.instance.ResourceExists("SFX_BRICK_PLACED_" + currentSelectedBrickPackId + idx )) {
            new LocalAudioEffect("SFX_BRICK_PLACED_" + currentSelectedBrickPackId + idx).Start();
        }

    }

    /// <summary>
    /// Builds one CharacterModel per available id in manager order, so the index worked out in Init
    /// points at the same wizard here.
    /// </summary>
    private void _InitCharacterPanel() {
        foreach (int idx in Singleton<CharacterManager>.instance.availableCharacters) {
            _availableCharacters.Add(new CharacterModel(idx));
        }

        // The panel opens at _selectedCharacterIndex and only listens to this slot's controller.
        _characterScrollPanel = new ScrollPanelComponent(_characterPanel,
                                                         _availableCharacters,
                                                         _GetCharacterScrollPanelItemType(),
                                                         Singleton<InputActionManager>.instance.inputLayer,
                                                         _selectedCharacterIndex,
                                                         new List<string> { _controllerId },
                                                         "HORIZONTAL",
                                                         _horizontalSpacing);
        
        // The change handler is called once by hand so the starting item and its animators are set
        // before any scroll happens.
        if(_availableCharacters != null) {
            _HandleCharacterChanged(_availableCharacters[_selectedCharacterIndex], _selectedCharacterIndex);
        }

        // Subscribed after that manual call, so the initial selection does not reach the handler
        // twice.
        this._characterScrollPanel.change += _HandleCharacterChanged;
        _characterScrollPanel.selected += _HandleCharacterSelected;
        _characterScrollPanel.mouseOver += _HandleCharacterMouseOver;
        _characterScrollPanel.scrollMove += this._HandleScrollMoved;
    }

    private void _OnCharacterMouseOver() {
        if (characterMouseOver != null) {
            characterMouseOver();
        }
    }

    private void _OnBrickPanelMouseOver() {
        if (brickPackMouseOver != null) {
            brickPackMouseOver();
        }
    }

    /// <summary>
    /// Subclasses can return a different renderer type, such as the single-player character
    /// renderer.
    /// </summary>
    protected virtual System.Type _GetCharacterScrollPanelItemType() {
        return typeof(CharacterScrollPanelItemRenderer);
    }

    /// <summary>
    /// Mirrors _InitCharacterPanel for brick packs: models are built in manager order and the panel
    /// opens at _selectedBrickPackIndex.
    /// </summary>
    private void _InitBrickPackPanel() {
        foreach (string brickPackId in Singleton<BrickPackManager>.instance.availableBrickPacks) {
            _availableBrickPacks.Add(new BrickPackModel(brickPackId));
        }

        _brickPackScrollPanel = new ScrollPanelComponent(_brickPackPanel,
                                                         _availableBrickPacks,
                                                         _GetBrickScrollPanelItemType(),
                                                         Singleton<InputActionManager>.instance.inputLayer,
                                                         _selectedBrickPackIndex,
                                                        new List<string> { _controllerId },
                                                         "HORIZONTAL",
                                                         _horizontalSpacing);
        
        if(_availableBrickPacks != null) {
            // Runs the change handler once by hand so the selected item is set before any scroll
            // event happens.
            _HandleBrickPackChanged(_availableBrickPacks[_selectedBrickPackIndex], _selectedBrickPackIndex);
        }

        _brickPackScrollPanel.change += _HandleBrickPackChanged;
        _brickPackScrollPanel.selected += _HandleBrickPackSelected;
        _brickPackScrollPanel.mouseOver += _HandleBrickPackMouseOver;
        _brickPackScrollPanel.scrollMove += this._HandleScrollMoved;
    }

    /// <summary>
    /// Subclasses can return a different renderer type, such as the single-player brick pack
    /// renderer.
    /// </summary>
    protected virtual System.Type _GetBrickScrollPanelItemType() {
        return typeof(BrickPackScrollPanelItemRenderer);
    }

    /// <summary>
    /// By default this only raises characterMouseOver; overrides that add behaviour should call the
    /// base to keep the event.
    /// </summary>
    protected virtual void _HandleCharacterMouseOver() {
        _OnCharacterMouseOver();
    }

    protected virtual void _HandleBrickPackMouseOver() {
        _OnBrickPanelMouseOver();
    }

    /// <summary>
    /// Does nothing by default; only a subclass reacts to a character being confirmed.
    /// </summary>
    protected virtual void _HandleCharacterSelected(SelectModel arg1, int arg2, string arg3) {
    }

    /// <summary>
    /// Shared by both panels, so scrolling either one plays the menu select sound.
    /// </summary>
    private void _HandleScrollMoved() {
        AbstractBricksStateController.PlayMenuSelectSound();
    }

    /// <summary>
    /// Records the index and fetches the current renderer again. The new item's skin must have
    /// PlayerReady/Wizard and PlayerWaiting/Wizard children that each carry an Animator.
    /// </summary>
    protected virtual void _HandleCharacterChanged(SelectModel obj, int index) {
        this._selectedCharacterIndex = index;

        if (this._characterScrollPanel != null) {
            this._selectedCharacterItem = this._characterScrollPanel.GetCurrentItemRenderer() as CharacterScrollPanelItemRenderer;
            this._currentPlayerReadyAnimator = WBTools.FindChildByName(this._selectedCharacterItem.skin, "PlayerReady/Wizard").GetComponent<Animator>();
            this._currentPlayerWaitingAnimator = WBTools.FindChildByName(this._selectedCharacterItem.skin, "PlayerWaiting/Wizard").GetComponent<Animator>();
        }
    }

    /// <summary>
    /// Does nothing by default; only a subclass reacts to a brick pack being confirmed.
    /// </summary>
    protected virtual void _HandleBrickPackSelected(SelectModel brickPack, int index, string controllerId) {
    }

    /// <summary>
    /// Only records the index and current renderer; no animators are tracked for brick packs.
    /// </summary>
    protected virtual void _HandleBrickPackChanged(SelectModel brickPack, int index) {
        this._selectedBrickPackIndex = index;

        if (this._brickPackScrollPanel != null) {
            this._selectedBrickPackItem = this._brickPackScrollPanel.GetCurrentItemRenderer() as BrickPackScrollPanelItemRenderer;
        }
    }

    /// <summary>
    /// Rebuilds both panels so content unlocked in the store shows up. The selected indices are
    /// kept, so each panel reopens at its previous position, and the character panel object is
    /// switched back on first.
    /// </summary>
    private void _HandleReturnFromStore() {
        _availableCharacters.Clear();
        _availableBrickPacks.Clear();

        _CleanupCharacterScrollPanel();
        _CleanupBrickPackScrollPanel();
        _characterPanel.SetActive(true);

        _InitCharacterPanel();
        _InitBrickPackPanel();
    }

    /// <summary>
    /// The default only stores the value; Init reads _controllerId straight after setting it
    /// through this accessor.
    /// </summary>
    protected virtual void _SetControllerId(string value) {
        _controllerId = value;
    }

    protected virtual string _GetControllerId() {
        return _controllerId;
    }
}
