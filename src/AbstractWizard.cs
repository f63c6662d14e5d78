/*
 * Runs one wizard character in the world. After the base initialization it locates the spell-cast
 * point and animator under the wizard object and builds fresh beam and lightning controllers
 * around them. While the wizard is active, each Update drives those controllers, the optional
 * movement controller and the animation controller; the wizard's own effect runner is driven on
 * every Update. Effects started through that runner are first injected with the user this wizard
 * received through SetUser. When the animation controller reports death, the wizard plays loss
 * effects, spawns destruction particles and deactivates itself; Cleanup and object destruction
 * release the controllers.
 */
using UnityEngine;

public class AbstractWizard : WorldObject, IInjector, IUserInjectable, IInjectable
{
    /// <summary>
    /// Distance above the wizard's global position at which the appear poof is spawned.
    /// </summary>
    private const float _WIZARD_APPEAR_POOF_VERT_OFFSET = 2f;
    /// <summary>
    /// Sorting order given to the poof's root renderer and to each child renderer, so the whole
    /// effect draws at one depth.
    /// </summary>
    private const int _WIZARD_APPEAR_POOF_RENDER_ORDER = 20;

    public WizardHUD wizardHUD;

    private GameObject _wizardContainer;
    private int _backgroundLayer;
    protected IUser _user;
    protected GameObject _spellCastContainer;
    /// <summary>
    /// Set true in _Init and false on death; Update drives the controllers only while it holds.
    /// </summary>
    protected bool _active;
    protected EffectRunner _effectRunner;
    /// <summary>
    /// Counts Update calls so far, starting at 0; the appear effect fires when it equals 1.
    /// </summary>
    private int _updateNumber;

    public bool active = true;

    /// <summary>
    /// Only stores settings and wires up the effect runner and animation controller; lookups of
    /// child objects wait for _Init.
    /// </summary>
    public AbstractWizard( int idIn, int backgroundLayer, GameObject wizardContainer ) : base(wizardContainer)
    {
        id = idIn;
        _wizardContainer = wizardContainer;
        _backgroundLayer = backgroundLayer;
        _effectRunner = new EffectRunner();
        // Hooking preStart here means each effect added to the runner is injected just before it
        // starts, including the death effects queued in _HandleWizardDied.
        _effectRunner.preStart += _HandleEffectPreStart;
        animationController = new WizardAnimationController();
    }

    public bool winner { get; protected set; }
    public WizardAnimationController animationController { get; private set; }
    public AbstractWizardMovementController movementController { get; protected set; }
    public WizardBeamController beamController { get; private set; }
    public WizardLightningController lightningController { get; private set; }

    public Vector3 spellCastContainerPosition
    {
        get
        {
            // Falls back to the world origin until _Init has found the spell-cast container.
            return _spellCastContainer != null ? _spellCastContainer.transform.position : Vector3.zero;
        }
    }
    
    public int id { get; private set; }

    protected override void _Init()
    {
        base._Init();
        _gameObject.name = "WizardContainer";
        // The path must match the wizard object's hierarchy; the beam and lightning controllers
        // below are built around this container.
        _spellCastContainer = WBTools.FindChildByName( _gameObject, "WizardObject/Wizard/ArmBack/SpellCastContainer" );
        _active = true;

        // animations
        animationController.SetAnimator( WBTools.FindChildByName( _gameObject, "WizardObject/Wizard" ).GetComponent<Animator>()
        );
        animationController.died += _HandleWizardDied;

        // If a controller remains from an earlier initialization, it is cleaned up before its
        // reference is overwritten.
        if ( beamController != null ) { beamController.Cleanup(); }
        beamController = new WizardBeamController(
            id,
            _spellCastContainer,
            _backgroundLayer
        );

        if ( lightningController != null ) { lightningController.Cleanup(); }
        lightningController = new WizardLightningController(
            _wizardContainer,
            _spellCastContainer,
            false
        );
    }

    /// <summary>
    /// Unsubscribes from the animation controller and effect runner events before cleaning them up,
    /// and lets the base class clean up last.
    /// </summary>
    public override void Cleanup()
    {
        _CleanupAnimationController();

        if ( beamController != null ) { beamController.Cleanup(); }
        if ( lightningController != null ) { lightningController.Cleanup(); }

        _CleanupMovementController();

        if ( _effectRunner != null )
        {
            _effectRunner.preStart -= _HandleEffectPreStart;
            _effectRunner.Cleanup();
        }

        base.Cleanup();
    }

    private void _CleanupAnimationController()
    {
        if ( animationController != null )
        {
            animationController.died -= _HandleWizardDied;
            animationController.Cleanup();
            animationController = null;
        }
    }

    private void _CleanupMovementController()
    {
        if ( movementController != null )
        {
            movementController.Cleanup();
            movementController = null;
        }
    }

    public override void Update()
    {
        base.Update();

        if ( _active )
        {
            beamController.Update();
            lightningController.Update();

            if ( movementController != null )
            {
                movementController.Update();
            }

            if ( animationController != null )
            {
                animationController.Update();
            }

            // The counter is incremented after this check, so the appear poof plays once, on the
            // second Update, and only if the wizard is still active at that point.
            if ( _updateNumber == 1 )
            {
                _ShowAppearAnimation();
            }
        }

        _effectRunner.Update();

        _updateNumber++;
    }

    public virtual void SetWinner()
    {
        winner = true;
    }

    public GameObject FindChildByName( string name )
    {
        return WBTools.FindChildByName( _gameObject, name );
    }

    /// <summary>
    /// Only asks the animation controller to die; the loss audio, particles and deactivation happen
    /// in _HandleWizardDied when that controller raises died. With playAudio set, the startle
    /// speech starts first.
    /// </summary>
    public void Disappear( bool playAudio = false )
    {
        if ( playAudio )
        {
            WizardSpeechEffect wizardSpeechEffect = new WizardSpeechEffect( "STARTLE", false );
            wizardSpeechEffect.SetWizard( this );
            wizardSpeechEffect.Start();
        }

        animationController.Die();
    }

    /// <summary>
    /// Requires the animation controller, so this must not run after Cleanup has cleared it; the
    /// movement controller is optional.
    /// </summary>
    public virtual void Pause()
    {
        animationController.Pause();

        if ( movementController != null ) { movementController.Pause(); }
    }

    public virtual void Resume()
    {
        animationController.Resume();

        if ( movementController != null ) { movementController.Resume(); }
    }

    /// <summary>
    /// Hands the current user, which may be null, to any target that accepts a user; other
    /// injectables are left unchanged.
    /// </summary>
    public void Inject( IInjectable injectable )
    {
        if ( injectable is IUserInjectable )
        {
            ( injectable as IUserInjectable ).SetUser( _user );
        }
    }

    public void SetUser( IUser user )
    {
        _user = user;
    }

    /// <summary>
    /// Called by the effect runner before each effect starts; passing this wizard as the injector
    /// lets the effect receive the user through Inject.
    /// </summary>
    private void _HandleEffectPreStart( AbstractEffect effect )
    {
        InjectionUtil.InjectEffect( this, effect );
    }

    private void _ShowAppearAnimation()
    {
        // The two-argument Vector3 places the poof at z = 0, two units above the wizard.
        GameObject appearEffect = Singleton<ResourceManager>.instance.InstantiateByName(
            "BRICK_SPAWN_POOF",
            new Vector3(
                globalPosition.x,
                globalPosition.y + _WIZARD_APPEAR_POOF_VERT_OFFSET
            )
        );

        // Matches the poof's layers to the wizard's layer only while the wizard still has a game
        // object.
        if ( hasGameObject ) { WBTools.SetLayerRecursively( appearEffect, layer, WBTools.LayerType.ANY ); }
        appearEffect.GetComponent<Renderer>().sortingOrder = _WIZARD_APPEAR_POOF_RENDER_ORDER;
        // set child renders to same sorting order
        GameObject[] childGameObjects = WBTools.GetChildGameObjects( appearEffect );
        foreach ( GameObject childGameObject in childGameObjects )
        {
            childGameObject.GetComponent<Renderer>().sortingOrder = _WIZARD_APPEAR_POOF_RENDER_ORDER;
        }
    }

    /// <summary>
    /// The loss sound is always queued. Controller rumble and controller-speaker audio need a user,
    /// so a wizard with none skips them. The particles take the wizard's position and layer before
    /// the object is deactivated below.
    /// </summary>
    private void _HandleWizardDied()
    {
        _effectRunner.AddEffect( new AudioEffect( "SFX_WIZARD_LOSE", 1f, 0f ) );

        if ( _user != null )
        {
            _effectRunner.AddEffect( new TimedControllerRumbleEffect( 255, 0, 0.5f, true ) );

            PS4ControllerAudioEffect audioEffect = new PS4ControllerAudioEffect( "SFX_WIZARD_LOSE", 1f, 1f );
            audioEffect.SetUser( _user );
            audioEffect.Start();
        }

        GameObject destroyParticleEffect = Singleton<ResourceManager>.instance.InstantiateByName(
            "DESTROY_WIZARD_PARTICLES",
            _gameObject.transform.position
        );
        WBTools.SetLayerRecursively( destroyParticleEffect, _gameObject.layer, WBTools.LayerType.ANY );

        // Stops controller updates and hides the object; _effectRunner.Update sits outside the
        // _active check, so it keeps running. The public flag tells readers the wizard is out.
        _active = false;
        active = false;
        _gameObject.SetActive( false );
    }

    /// <summary>
    /// Only the animation and movement controllers are released here; the beam and lightning
    /// controllers and the effect runner are left to Cleanup.
    /// </summary>
    protected override void _HandleObjectDestroyed()
    {
        _CleanupAnimationController();
        _CleanupMovementController();
        base._HandleObjectDestroyed();
    }
}
