/*
 * Grows a brick to a larger scale. Apply plays a sound and tweens the brick's scale over 0.3 s.
 * Through the game controller it adds a camera shake, a controller rumble and a rumble sound tied
 * to the brick. The target scale grows with the number of LargeBrickModifiers on the brick. When
 * the scale tween finishes, `scaleCompleted` fires and then the modifier completes, so completion
 * waits for the tween. The camera container, game controller and user must be injected before
 * Apply, since Apply passes or calls them.
 */
using DG.Tweening;
using UnityEngine;

public class LargeBrickModifier : AbstractBrickModifier, ICameraContainerInjectable, IGameControllerInjectable, IUserInjectable
{
    public const float DEFAULT_SCALE = 2f;
    /// <summary>
    /// Extra scale for each LargeBrickModifier on the brick, added to DEFAULT_SCALE.
    /// </summary>
    public const float SCALE_PER_STACKED_MODIFIER = 0.5f;
    private const float _SCALE_TIME = 0.3f;

    private Tweener _tweener;
    private GameObject _cameraContainer;
    private AbstractGameController _gameController;
	private IUser _user;

    public event System.Action<LargeBrickModifier> scaleCompleted;

    public LargeBrickModifier() : base(null)
    {
    }

    public override void Cleanup()
    {
        // Killing the tween before it finishes means neither `scaleCompleted` nor `_OnComplete` is
        // raised.
        if (_tweener != null && _tweener.IsActive())
        {
            _tweener.Kill();
        }
        _tweener = null;
        base.Cleanup();
    }

    public override void Apply()
    {
        new AudioEffect("SFX_LARGE_BRICK", 1f, 0f, 1f, false, false, false, true).Start();

        var allModifiers = _brick.GetModifiers<LargeBrickModifier>();
        // Example: a count of 1 gives 2 + 0.5 = 2.5, and a count of 2 gives 3.
        var scale = DEFAULT_SCALE + allModifiers.Count * SCALE_PER_STACKED_MODIFIER;
        // The tween starts from the brick's current scale. OnKill clears `_tweener` so Cleanup
        // does not try to kill it twice.
        _tweener = DG.Tweening.DOTween.To(_UpdateBrickScale, _brick.scale, scale, _SCALE_TIME).OnComplete(_HandleScaleComplete).OnKill(() => {_tweener = null;});
        BrickCameraShakeEffect cameraShakeEffect = new BrickCameraShakeEffect();
        cameraShakeEffect.SetBrick(_brick);
        cameraShakeEffect.SetCameraContainer(_cameraContainer);
        _gameController.AddEffect(cameraShakeEffect);

		LargeBrickControllerRumbleEffect controllerRumbleEffect = new LargeBrickControllerRumbleEffect(255);
		controllerRumbleEffect.SetBrick (_brick);
		controllerRumbleEffect.SetUser (_user);
		_gameController.AddEffect (controllerRumbleEffect);

		CurrentBrickAudioEffect currentBrickAudioEffect = new CurrentBrickAudioEffect ("SFX_RUMBLE");
		currentBrickAudioEffect.SetBrick (_brick);
		_gameController.AddEffect (currentBrickAudioEffect);
    }

    public override AbstractBrickModifier Clone()
    {
        return new LargeBrickModifier();
    }

    public void SetCameraContainer(GameObject cameraContainer)
    {
        _cameraContainer = cameraContainer;
    }

    public void SetGameController(AbstractGameController gameController)
    {
        _gameController = gameController;
    }

    public void SetUser(IUser user)
    {
		_user = user;
    }

    private void _UpdateBrickScale(float scale)
    { 
        _brick.scale = scale;
    }

    private void _HandleScaleComplete()
    {
        if (scaleCompleted != null)
        {
            scaleCompleted(this);
        }
        _OnComplete();
    }
}
