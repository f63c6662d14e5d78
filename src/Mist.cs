/*
 * Plays a mist particle effect that fades out and cleans itself up once the game's state machine
 * enters FINISH, ROOF or BASK. _Init subscribes to particle removal and state changes, and
 * registers the particle renderer's material with MaterialUtil. The fade tween drives _alpha from
 * 1 to 0 over one second and writes it into the material's tint on each update. Cleanup can be
 * reached from particle removal, fade completion or an outside call, and it unhooks both
 * subscriptions.
 */
using UnityEngine;
using DG.Tweening;

public class Mist : WorldObject 
{
    public const float HEIGHT = 5;
    private const float _FADE_OUT_TIME = 1;

    private AbstractGameController _gameController;
    private Material _mistMaterial;
    /// <summary>
    /// Null until the fade starts, which also keeps a second matching state from restarting it.
    /// </summary>
    private Tweener _fadeOutTweener;
    private float _alpha = 1;

    //--------------------------
    // PUBLIC METHODS
    //--------------------------
    public Mist(GameObject startParent, AbstractGameController gameController) : base(startParent)
	{
        _gameController = gameController;
    }

    protected override void _Init()
    {
        base._Init();
        _gameObject.GetComponent<ParticleSystemAutoDestroy>().remove += _HandleParticleRemove;
        _gameController.stateMachine.stateChanged += _HandleStateChanged;

        GameObject particlesObject = WBTools.FindChildByName(_gameObject, "MistParticles");
        ParticleSystemRenderer particleSystemRenderer = particlesObject.GetComponent<ParticleSystemRenderer>();
        _mistMaterial = particleSystemRenderer.material;
        // Registering the material under this object lets Cleanup release it through MaterialUtil.
        MaterialUtil.AddMaterial(this, _mistMaterial);
    }

    public override void Cleanup()
    {
        // A finished fade is already inactive, so only a running one is killed.
        if(_fadeOutTweener != null && _fadeOutTweener.IsActive())
        {
            _fadeOutTweener.Kill();
        }
        
        _fadeOutTweener = null;
        // Skips the particle unsubscribe once the game object is gone.
        if(_gameObject != null)
        {
            _gameObject.GetComponent<ParticleSystemAutoDestroy>().remove -= _HandleParticleRemove;
        }

        if(_gameController != null)
        {
            _gameController.stateMachine.stateChanged -= _HandleStateChanged;
        }
        
        MaterialUtil.CleanupMaterials(this);
        base.Cleanup();
    }

    private void _HandleParticleRemove(ParticleSystemAutoDestroy particleSystemAutoDestroy)
    {
        // Detaching first means Cleanup's second removal finds nothing to remove.
        particleSystemAutoDestroy.remove -= _HandleParticleRemove;
        Cleanup();
    }

    private void _HandleStateChanged(string stateName, string prevStateName, object data)
    {
        if(_fadeOutTweener == null)
        {
            if(stateName == "FINISH" || stateName == "ROOF" || stateName == "BASK")
            {
                // The literal duration of 1 equals _FADE_OUT_TIME.
                _fadeOutTweener = DOTween.To(()=> _alpha, x=> _alpha = x, 0, 1).OnUpdate(_HandleFadeOutUpdate).OnComplete(_HandleFadeOutCompleted);
            }
        }
    }

    private void _HandleFadeOutUpdate()
    {
        Color tintColor = _mistMaterial.GetColor("_TintColor");
        // Only alpha is replaced; the tint's colour channels are kept.
        tintColor.a = _alpha;
        _mistMaterial.SetColor("_TintColor", tintColor);
    }

    private void _HandleFadeOutCompleted()
    {
        Cleanup();
    }
}
