/*
 * Base for single-player character-select menus: a SinglePlayerSelect widget handles picking a
 * wizard and a brick pack, and subclasses add a vertical list of buttons through _AddButton from
 * _Init. Selection moves in three stages: character, then brick pack, then buttons. The widget's
 * selected flags and _selectedButtonIndex track the stage, with -1 meaning no button is
 * highlighted. Controller input in _HandleAction and mouse events from the widget and buttons all
 * change that index and then call _UpdateSelected, which redraws the button highlights and the
 * continue label. The widget starts from the wizard and brick pack ids saved in PlayerStats.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractSingleCharacterSelectStateController : AbstractMenuStateController
{
    protected SinglePlayerSelect _singlePlayerSelect;
    protected GameObject _container;
    protected PlayerStats _playerStats;

    private List<SinglePlayerSelectButton> _buttons;

    /// <summary>
    /// Index into _buttons of the highlighted button, or -1 when focus is on the character or
    /// brick-pack slot; _UpdateSelected also forces it back to -1 while the widget is tweening.
    /// </summary>
    private int _selectedButtonIndex;

    public AbstractSingleCharacterSelectStateController(string prevStateIn)
        : base(prevStateIn)
    {
        _buttons = new List<SinglePlayerSelectButton>();
    }

    protected override void _OnStateLoaded()
    {
        // Detaches handlers from any widget left by an earlier load and empties the button list,
        // so reloading the state does not subscribe twice or keep stale buttons. On the first load
        // the widget is still null and Cleanup skips it.
        Cleanup();

        MonoBehaviourSingleton<ControllerManager>.instance.UnlockControllerSlots();
        MonoBehaviourSingleton<ControllerManager>.instance.LockControllerSlotById(_controller);

        base._OnStateLoaded();

        _StartMenuMusic();

        _controller = _gameSetup.inputs[0];

        _container = GameObject.Find("UI Root/Container");

        // Loaded before the widget is created because its saved chosenWizardId and
        // chosenBrickPackId set the starting picks.
        _playerStats = Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS");

        _singlePlayerSelect = new SinglePlayerSelect();
        _singlePlayerSelect.Init(WBTools.FindChildByName(_container, "PlayerSlot"), _controller, _playerStats.chosenWizardId.value, _playerStats.chosenBrickPackId.value);
        _singlePlayerSelect.characterSelected += _HandleCharacterSelected;
        _singlePlayerSelect.brickPackSelected += _HandleBrickPackSelected;
        _singlePlayerSelect.characterMouseOver += _HandlePlayerSlotMouseOver;
        _singlePlayerSelect.brickPackMouseOver += _HandleBrickPackSlotMouseOver;

        // Nothing is focused yet, so the continue item reads as select until a button gets
        // highlighted.
        _navigationMenu.GetItem(_CONTINUE).languageId = "NAVIGATION_SELECT";

        Singleton<DLCManager>.instance.returnFromStore += _HandleReturnFromStore;

        _buttons.Clear();

        // Subclasses add their buttons here; the list was just cleared, so button order, and
        // therefore what each index means, comes only from _Init.
        _Init();

        _selectedButtonIndex = -1;

        _UpdateSelected();
    }

    public override void Enable(string prevStateName, object data)
    {
        base.Enable(prevStateName, data);

        _controller = _gameSetup.inputs[0];
    }

    public override void Disable(string nextStateName)
    {
        if (Singleton<DLCManager>.exists)
        {
            Singleton<DLCManager>.instance.returnFromStore -= _HandleReturnFromStore;
        }
        _singlePlayerSelect.Disable();

        base.Disable(nextStateName);
    }

    public override void Cleanup()
    {
        if (_singlePlayerSelect != null)
        {
            _singlePlayerSelect.characterSelected -= _HandleCharacterSelected;
            _singlePlayerSelect.brickPackSelected -= _HandleBrickPackSelected;
            _singlePlayerSelect.characterMouseOver -= _HandlePlayerSlotMouseOver;
            _singlePlayerSelect.brickPackMouseOver -= _HandleBrickPackSlotMouseOver;
            _singlePlayerSelect.Cleanup();
        }

        if (_buttons != null)
        {
            _buttons.Clear();
        }

        if (Singleton<DLCManager>.exists)
        {
            Singleton<DLCManager>.instance.returnFromStore -= _HandleReturnFromStore;
        }
        base.Cleanup();
    }

    protected override void _CreateNavigationMenu()
    {
        _navigationMenu.AddMenuItem(new NavigationMenuItemStruct("NAVIGATION_MENU_ITEM_RED", "NAVIGATION_BACK", _BACK), "RIGHT");
        _navigationMenu.AddMenuItem(new NavigationMenuItemStruct("NAVIGATION_MENU_ITEM_YELLOW", "NAVIGATION_CONTINUE", _CONTINUE), "RIGHT");
        _navigationMenu.AddMenuItem(new NavigationMenuItemStruct("NAVIGATION_MENU_ITEM_YELLOW_RIGHT", "NAVIGATION_MORE_WIZARDS", "OPEN_STORE"), "LEFT");
    }

    /// <summary>
    /// Buttons are placed under the scene object named ButtonContainer and indexed in the order
    /// added, which is the order DOWN and UP walk through.
    /// </summary>
    protected void _AddButton(string languageId, Vector3 position, System.Action action, string resourceName = "SINGLE_PLAYER_SELECT_BUTTON")
    {
        SinglePlayerSelectButton btn = new SinglePlayerSelectButton(languageId, position, GameObject.Find("ButtonContainer"), action, resourceName);
        btn.click += _HandleButtonClicked;
        btn.mouseEnter += _HandleButtonMouseEnter;
        _buttons.Add(btn);
    }

    protected virtual void _Init()
    {
    }

    /// <summary>
    /// Clears every highlight first, then highlights only _buttons[_selectedButtonIndex]. A
    /// negative index or a running widget tween resets the index to -1 and shows the select label;
    /// otherwise the label becomes continue.
    /// </summary>
    private void _UpdateSelected()
    {
        foreach (SinglePlayerSelectButton b in _buttons)
        {
            b.selected = false;
        }

        if (_selectedButtonIndex < 0 || _singlePlayerSelect.tweenActive)
        {
            _selectedButtonIndex = -1;
            _navigationMenu.GetItem(_CONTINUE).languageId = "NAVIGATION_SELECT";
            return;
        }

        _navigationMenu.GetItem(_CONTINUE).languageId = "NAVIGATION_CONTINUE";

        _buttons[_selectedButtonIndex].selected = true;
    }

    protected int _GetSelectedWizard()
    {
        return _singlePlayerSelect.GetCharacterModel().wizardId;
    }

    protected string _GetSelectedBrickPack()
    {
        return _singlePlayerSelect.GetBrickPackModel().brickPackId;
    }

    public override void UpdateController()
    {
    }

    #region handlers

    /// <summary>
    /// Hovering a button jumps straight to the button stage, so both widget stages are marked done
    /// before the index is applied.
    /// </summary>
    private void _HandleButtonMouseEnter(SinglePlayerSelectButton button)
    {
        _selectedButtonIndex = _buttons.IndexOf(button);

        _singlePlayerSelect.SetCharacterSelected(true);
        _singlePlayerSelect.SetBrickPackSelected(true);

        _UpdateSelected();
    }

    private void _HandleButtonClicked(SinglePlayerSelectButton button)
    {
        button.Pressed();
    }

    /// <summary>
    /// Hovering either widget slot returns focus to that slot and drops the button highlight.
    /// </summary>
    private void _HandlePlayerSlotMouseOver()
    {
        _selectedButtonIndex = -1;
        _UpdateSelected();
    }

    private void _HandleBrickPackSlotMouseOver()
    {
        _selectedButtonIndex = -1;
        _UpdateSelected();
    }

    protected virtual void _HandleCharacterSelected()
    {
    }

    /// <summary>
    /// Virtual so subclasses can react; the base behaviour moves focus to the first button once a
    /// brick pack is picked.
    /// </summary>
    protected virtual void _HandleBrickPackSelected()
    {
        _selectedButtonIndex = 0;
        _UpdateSelected();
    }

    /// <summary>
    /// Coming back from the store resets all three stages, so the player starts again from the
    /// character slot.
    /// </summary>
    private void _HandleReturnFromStore()
    {
        _selectedButtonIndex = -1;
        _singlePlayerSelect.SetCharacterSelected(false);
        _singlePlayerSelect.SetBrickPackSelected(false);

        _UpdateSelected();
    }

    #endregion

    /// <summary>
    /// Left empty; leaving this screen goes through _GoToPreviousState in _HandleAction, and only
    /// when nothing is selected.
    /// </summary>
    protected override void _GoBack()
    {
    }

    /// <summary>
    /// Action ids carry the controller id as a suffix, so only input from _controller is handled
    /// here, and only presses with a value above zero count.
    /// </summary>
    protected override void _HandleAction(string actionId, float value)
    {
        base._HandleAction(actionId, value);
    
        // DOWN and CONTINUE advance one stage at a time: select the character, then the brick pack
        // with focus on button 0. Once both are set, CONTINUE presses the focused button and DOWN
        // moves down, stopping at the last button. Example with three buttons at index 2: DOWN
        // leaves it at 2.
        if (actionId == "DOWN" + _controller || actionId == _CONTINUE + _controller)
        {
            if (value > 0f)
            {
                if (!_singlePlayerSelect.hasCharacterSelected)
                {
                    _singlePlayerSelect.SetCharacterSelected(true);
                }
                else if (!_singlePlayerSelect.hasBrickPackSelected)
                {
                    _singlePlayerSelect.SetBrickPackSelected(true);
                    _selectedButtonIndex = 0;
                }
                else
                {
                    if (actionId == _CONTINUE + _controller && _selectedButtonIndex >= 0)
                    {
                        _buttons[_selectedButtonIndex].Pressed();
                    }
                    if (actionId == "DOWN" + _controller && _selectedButtonIndex < _buttons.Count - 1)
                    {
                        _selectedButtonIndex++;
                    }
                }
                AbstractBricksStateController.PlayMenuSelectSound();
                _UpdateSelected();
            }
        }

        // UP and BACK undo in reverse: move up one button, and from button 0 (or no button) clear
        // the brick pack, then the character. Only BACK, with nothing left to clear, leaves the
        // state; UP then just plays the sound.
        if (actionId == "UP" + _controller || actionId == _BACK + _controller)
        {
            if (value > 0f)
            {
                if (_selectedButtonIndex > 0)
                {
                    _selectedButtonIndex--;
                }
                else if (_singlePlayerSelect.hasBrickPackSelected)
                {
                    _singlePlayerSelect.SetBrickPackSelected(false);
                    _selectedButtonIndex = -1;
                }
                else if (_singlePlayerSelect.hasCharacterSelected)
                {
                    _singlePlayerSelect.SetCharacterSelected(false);
                    _selectedButtonIndex = -1;
                }
                else if (actionId == _BACK + _controller)
                {
                    _GoToPreviousState();
                }
                AbstractBricksStateController.PlayMenuSelectSound();
                _UpdateSelected();
            }
        }

        // Matches the OPEN_STORE item added to the navigation menu.
        if (actionId == "OPEN_STORE" + _controller)
        {
            if (value > 0f)
            {
                Singleton<DLCManager>.instance.OpenStore();
            }
        }
    }
}
