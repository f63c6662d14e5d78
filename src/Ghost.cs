/*
 * Shows a ghost whose sprites share one alpha and one facing direction, and which pops in by scale
 * on first init. Setting alpha or direction stores the value. When the game object exists, the
 * value is applied to every SpriteRenderer in the hierarchy. A direction change also raises
 * directionChange. _Init reapplies the stored alpha to the new sprites, starts the idle animation
 * at a random point, and queues the scale-in tweens with DoTweenUtil so Cleanup can stop them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Ghost : WorldObject
{
    /// <summary>
    /// Stored separately so a value set before the game object exists is applied later in _Init.
    /// </summary>
    private float _alpha = 1;
    /// <summary>
    /// Only -1 flips the sprites; 1 or any other value leaves them unflipped.
    /// </summary>
    private int _direction = 1;

    //--------------------------
    // PUBLIC METHODS
    //--------------------------
    public Ghost(GameObject startParent = null) : base(startParent)
	{

	}

    //--------------------------
    // GETTERS / SETTERS
    //--------------------------
    public float alpha { get { return _alpha; } set { _SetAlpha(value); } }
    public int direction { get { return _direction; } set { _SetDirection(value); } }

    //--------------------------
    // EVENTS
    //--------------------------
    public event Action<Ghost, int> directionChange;

    //--------------------------
    // PRIVATE METHODS
    //--------------------------
    protected override void _Init()
    {
        base._Init();

        Animator animator = gameObject.GetComponent<Animator>();

        // jitter the idle animation a bit so that they dont all move in sync
        AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
        float randomTime = UnityEngine.Random.Range(0.0f, 1.0f);
        // Normalized time is in 0 to 1, so each ghost starts at a random point of its current
        // state's cycle. Layer -1 lets the Animator pick the layer.
        animator.Play(state.fullPathHash, -1, randomTime);

        // Goes through the setter so the freshly created sprites take the stored alpha.
        alpha = _alpha;
        if(!_initialized)
        {
            Sequence createSequence = DOTween.Sequence();
            // Starts at zero scale and grows to 0.6 over 0.3 s after a random delay of up to 0.3
            // s. It then springs elastically to 0.75 over 0.4 s.
            localScale = Vector3.zero;
            createSequence.Append(DOTween.To(() => localScale, x => localScale = x, new Vector3(0.6f, 0.6f, 1), 0.3f).SetDelay(UnityEngine.Random.Range(0.0f, 0.3f)));
            createSequence.Append(DOTween.To(() => localScale, x => localScale = x, new Vector3(0.75f, 0.75f, 1), 0.4f).SetEase(Ease.OutElastic));
            // Registering under this object lets Cleanup find and stop the sequence.
            DoTweenUtil.AddTween(this, createSequence);
        }
        
    }

    public override void Cleanup()
    {
        // The registered tweens are stopped before the base cleanup.
        DoTweenUtil.CleanupTweens(this);
        base.Cleanup();      
    }

    private void _OnDirectionChange()
    {
        // With no subscribers the event is skipped.
        if (directionChange != null)
        {
            directionChange(this, direction);
        }
    }

    private void _SetAlpha(float value)
    {
        _alpha = value;
        if(gameObject != null)
        {
            List<SpriteRenderer> spriteRenderers = WBTools.GetComponentsRecursively<SpriteRenderer>(gameObject);
            for(int i = 0; i < spriteRenderers.Count; i++)
            {
                SpriteRenderer spriteRenderer = spriteRenderers[i];
                Color color = spriteRenderer.color;
                color.a = _alpha;
                spriteRenderer.color = color;
            }
        }
    }

    private void _SetDirection(int value)
    {
        _direction = value;
        if (gameObject != null)
        {
            List<SpriteRenderer> spriteRenderers = WBTools.GetComponentsRecursively<SpriteRenderer>(gameObject);
            for (int i = 0; i < spriteRenderers.Count; i++)
            {
                SpriteRenderer spriteRenderer = spriteRenderers[i];
                spriteRenderer.flipX = _direction == -1;
            }
        }
        // Raised even when the value is unchanged and even when there is no game object yet.
        _OnDirectionChange();
    }
}
