/*
 * Runs the title screen. On load it builds an update helper and a background, hooks the logo
 * animator's events, starts ambient music, hides the start text, and listens for input and clicks.
 * The move-in animation ends with MOVE_IN_COMPLETE, which shows the blinking text. A first
 * CONTINUE or START_GAME press then plays Rumble with controller rumble and sounds; a second
 * press, RUMBLE_COMPLETE or a click leaves for the next state. A press before the logo lands jumps
 * straight to the placed logo. Disable unhooks everything and destroys the helper objects.
 */
#region

using UnityEngine;

#endregion

public class StartStateController : AbstractBricksStateController
{
    #region Consts

    /// <summary>
    /// Half a second per blink before the rumble and 0.075 seconds after it, so the text flashes
    /// faster once start is pressed.
    /// </summary>
    private const float _TIME_BETWEEN_BLINKS = 0.5f;
    private const float _TIME_BETWEEN_BLINKS_STARTED = 0.075f;

    /// <summary>
    /// Event names sent by the logo animation; _HandleAnimationEvent compares them exactly, and any
    /// other name is ignored.
    /// </summary>
    private const string _MOVE_IN_COMPLETE = "MOVE_IN_COMPLETE";
    private const string _RUMBLE_COMPLETE = "RUMBLE_COMPLETE";
    private const string _SWOOSH = "SWOOSH";
    private const string _GRASS_GROW = "GRASS_GROW";
    private const string _FALLING_BRICK = "FALLING_BRICK";
    private const string _BRICK_LAND = "BRICK_LAND";

    #endregion

    #region Data

    private string _nextState;
    /// <summary>
    /// When set, _MoveToMainMenu looks up the game type with this name and puts it in the setup
    /// data.
    /// </summary>
    private string _defaultGameType;

    private GameObject _updateHelper;
    private UpdateHandler _updateHandler;

    private GameObject _backgroundController;
    private GameObject _textObject;
    private RectTransform _textTransform;
    /// <summary>
    /// Shown position of the start text, saved on load. Hiding moves the text away from it, and
    /// showing puts it back.
    /// </summary>
    private Vector2 _textPosition;
    /// <summary>
    /// Seconds since the last blink toggle; reset on every toggle and on each Enable.
    /// </summary>
    private float _blinkTimer;
    private bool _logoPlaced;
    private bool _textOn;
    /// <summary>
    /// Marks the second stage: once true, the blink runs faster and the next press leaves the
    /// state.
    /// </summary>
    private bool _rumbleStarted;
    private InputActionLayer _inputLayer;
    private AudioEffect _crumbleAudio;

    private AnimationEventHandler _animationEventHandler;
    private Animator _animator;
    private MouseEventHandler _startMouseEventHandler;
    private TimedControllerRumbleEffect _timedControllerRumbleEffect;

    #endregion

    #region Implemented Functions

    /// <summary>
    /// Defaults lead to MAIN_MENU with no preset game type.
    /// </summary>
    public StartStateController(string nextStateIn = "MAIN_MENU", string defaultGameTypeIn = null)
    {
        _nextState = nextStateIn;
        _defaultGameType = defaultGameTypeIn;
        _sceneName = "Start";
    }

    /// <summary>
    /// Resets the blink and stage flags on every entry, so a revisit starts over from the logo
    /// animation. Scene objects are wired in _OnStateLoaded, not here.
    /// </summary>
    public override void Enable(string prevStateName, object data = null)
    {
        base.Enable(prevStateName, data);

        Singleton<InputViewManager>.instance.autoUpdate = true;
        _logoPlaced = false;
        _blinkTimer = 0;
        _textOn = true;
        _rumbleStarted = false;
    }

    /// <summary>
    /// Each teardown step is null-checked, so Disable also works when the scene objects were never
    /// wired.
    /// </summary>
    public override void Disable(string nextStateName)
    {
        _logoPlaced = false;

        if (_startMouseEventHandler != null)
        {
            _startMouseEventHandler.click -= _HandleStartClicked;
        }

        if (_backgroundController != null)
        {
            GameObject.Destroy(_backgroundController);
        }

        if (_inputLayer != null)
        {
            _inputLayer.action -= _HandleInput;
            Singleton<InputActionManager>.instance.ClearInputLayer(_inputLayer);
        }

        if (_timedControllerRumbleEffect != null)
        {
            _timedControllerRumbleEffect.Cleanup();
        }

        if (_animationEventHandler != null)
        {
            _animationEventHandler.animationEvent -= _HandleAnimationEvent;
        }

        if (_updateHelper != null)
        {
            // The handler is unhooked before its object is destroyed, and the field is cleared so
            // a second Disable skips this step.
            _updateHandler.update -= _HandleUpdate;
            GameObject.Destroy(_updateHelper);
            _updateHelper = null;
        }

        base.Disable(nextStateName);
    }

    protected override void _OnStateLoaded()
    {
        base._OnStateLoaded();

        // _HandleUpdate is driven each frame through the UpdateHandler component on this helper
        // object.
        _updateHelper = new GameObject();
        _updateHelper.name = "UpdateHelper";
        _updateHandler = _updateHelper.AddComponent<UpdateHandler>();
        _updateHandler.update += _HandleUpdate;

        _backgroundController = new GameObject();
        _backgroundController.name = "BackgroundController";
        _backgroundController.AddComponent<BackgroundController>();

        // LogoContainer, StartMessage and UI Root must exist in the scene, because the
        // GetComponent and AddComponent calls that follow use the found objects directly.
        GameObject logoContainer = GameObject.Find("LogoContainer");
        _animationEventHandler = logoContainer.GetComponent<AnimationEventHandler>();
        _animationEventHandler.animationEvent += _HandleAnimationEvent;

        _animator = logoContainer.GetComponent<Animator>();

        MusicPlayEffect musicPlayEffect = new MusicPlayEffect("AMBIENCE_MENU", "AMBIENT");
        musicPlayEffect.Start();
        
        _textObject = GameObject.Find("StartMessage");
        _textTransform = _textObject.GetComponent<RectTransform>();
        // Read before the text is hidden below, so it keeps the shown placement.
        _textPosition = _textTransform.anchoredPosition;

        GameObject uiRootObject = GameObject.Find("UI Root");
        _startMouseEventHandler = uiRootObject.AddComponent<MouseEventHandler>();
        // Set to false so a click counts even when the cursor has not moved since the screen
        // appeared.
        _startMouseEventHandler.mouseMovementNeededForMouseOver = false;
        _startMouseEventHandler.click += _HandleStartClicked;

        // Text stays out of view until the logo is placed.
        _textTransform.anchoredPosition = new Vector2(0, 5000);

        _inputLayer = Singleton<InputActionManager>.instance.GetNewInputLayer();
        _inputLayer.action += _HandleInput;
    }

    #endregion

    #region Private Functions

    /// <summary>
    /// Puts the text at its saved place and enables both blinking and the rumble stage.
    /// </summary>
    private void _LogoPlaced()
    {
        _textTransform.anchoredPosition = _textPosition;
        _logoPlaced = true;
    }

    /// <summary>
    /// Unhooked first so a further press, click or animation event during the state change cannot
    /// call this twice.
    /// </summary>
    private void _MoveToMainMenu()
    {
        _inputLayer.action -= _HandleInput;
        _startMouseEventHandler.click -= _HandleStartClicked;
        _animationEventHandler.animationEvent -= _HandleAnimationEvent;

        // A plain setup is passed on even when no default type is set or none matches.
        GameSetupData setupData = new GameSetupData();
        if (_defaultGameType != null)
        {
            foreach (GameTypeModel gameType in Singleton<GameTypeAndModeManager>.instance.gameTypes)
            {
                if (gameType.type == _defaultGameType)
                {
                    // The first matching type is used and the search stops.
                    setupData = new GameSetupData();
                    setupData.gameType = gameType;
                    break;
                }
            }
        }
        
        _LeaveState(_nextState, setupData);
    }

    #endregion

    #region Update During

    /// <summary>
    /// Blinking waits for the logo. For example, before the rumble the text toggles once 0.5 s has
    /// built up and the timer drops to 0. The timer is not reset when the rumble starts, so a timer
    /// already at 0.3 s toggles on the next frame.
    /// </summary>
    private void _HandleUpdate()
    {
        if (_logoPlaced)
        {
            _blinkTimer += Time.deltaTime;

            // The && operators bind tighter than ||, so this reads as rumbling with the short
            // limit or not rumbling with the long one.
            if (_rumbleStarted && _blinkTimer >= _TIME_BETWEEN_BLINKS_STARTED ||
                !_rumbleStarted && _blinkTimer >= _TIME_BETWEEN_BLINKS)
            {
                _blinkTimer = 0f;
                _textOn = !_textOn;

                if (_textOn)
                {
                    _textTransform.anchoredPosition = _textPosition;
                }
                else
                {
                    _textTransform.anchoredPosition = new Vector2(0, 5000);
                }
            }
        }

        // Once the rumble has started, its effect is advanced here every frame.
        if (_timedControllerRumbleEffect != null)
        {
            _timedControllerRumbleEffect.Update();
        }
    }

    #endregion

    #region Animation Events

    private void _HandleAnimationEvent(string eventName)
    {
        if (eventName == _MOVE_IN_COMPLETE)
        {
            _LogoPlaced();
        }
        else if (eventName == _RUMBLE_COMPLETE)
        {
            // Reached when the Rumble animation ends, so the state moves on even without a second
            // press.
            _MoveToMainMenu();
        }
        else if (eventName == _SWOOSH)
        {
            MonoBehaviourSingleton<AudioManager>.instance.PlaySfx("SFX_SWOOSH");
        }
        else if (eventName == _GRASS_GROW)
        {
            MonoBehaviourSingleton<AudioManager>.instance.PlaySfx("SFX_GRAS_GROW_1");
        }
        else if (eventName == _FALLING_BRICK)
        {
            MonoBehaviourSingleton<AudioManager>.instance.PlaySfx("SFX_BRICK_FALL_1");
        }
        else if (eventName == _BRICK_LAND)
        {
            MonoBehaviourSingleton<AudioManager>.instance.PlaySfx("SFX_BRICK_NUDGE");
            MonoBehaviourSingleton<AudioManager>.instance.PlaySfx("SFX_MENU_CRUMBLE");
        }
    }

    #endregion

    #region Input Events

    /// <summary>
    /// Action names end in a controller id, so each known id is checked in turn. A press matches
    /// only its own controller, and only positive values act.
    /// </summary>
    private void _HandleInput(string action, float value)
    {
        foreach (string controllerId in ControllerId.ALL)
        {
            if (action == "CONTINUE" + controllerId || action == "START_GAME" + controllerId)
            {
                if (value > 0)
                {
                    // Three stages: a press after the rumble leaves, a press after landing starts
                    // the rumble, and an earlier press skips the intro.
                    if (_logoPlaced && _rumbleStarted)
                    {
                        _MoveToMainMenu();
                    }
                    else if (_logoPlaced)
                    {
                        _animator.Play("Rumble");

                        _rumbleStarted = true;

                        _timedControllerRumbleEffect = new TimedControllerRumbleEffect(255, 0, 0.3f);
                        // The rumble is aimed at the user that the user manager maps to the
                        // pressing controller.
                        _timedControllerRumbleEffect.SetUser(MonoBehaviourSingleton<UserManager>.instance.GetUserByControllerId(controllerId));
                        _timedControllerRumbleEffect.Start();

                        new AudioEffect("SFX_GAME_START").Start();
                        new AudioEffect("SFX_BRICK_PLACED_HEAVY").Start();
                        new AudioEffect("SFX_MENU_CRUMBLE").Start();
                    }
                    else
                    {
                        // Jumps to the placed state and the idle pose, skipping the rest of the
                        // move-in.
                        _LogoPlaced();
                        _animator.Play("Idle");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sign-in changes are ignored on this screen.
    /// </summary>
    protected override void _HandleUserSignedInOrOut(IUser user)
    {
    }

    private void _HandleStartClicked()
    {
        // A click leaves at once, at any stage of the intro.
        _MoveToMainMenu();
    }

    #endregion
}
