/*
 * Makes a brick float up inside a bubble until it pops on time-out, in physics or on contact.
 * Apply attaches the bubble child, blocks stabilizing and starts tweens for the tilt, the upward
 * force and two timers; FixedUpdate pushes the brick up with the tweened force and wobbles the
 * bubble. Every ending goes through _RemoveBubble, which plays the pop, detaches the modifier and
 * calls _CleanupBubble; a pop from contact also gives the brick a PostBubbleBrickModifier.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class BubbleBrickModifier : AbstractBrickModifier, IGameStatsInjectable
{
	private const float _BUBBLE_TIME_OUT = 3f;
	private const float _ROTATION_RANGE_MIN = 3;
	private const float _ROTATION_RANGE_MAX = 12;
	private const float _ROTATION_TIME = 1f;
	private const float _BUBBLE_FLASH = 2f;
	private const float _BUBBLE_WOBBLE_SCALE_MULTIPLIER = 0.025f;
	
	private GameObject _bubbleObject;
	private Tower _tower;
	private CollisionHandler _bubbleCollisionHandler;
	/// <summary>
	/// Holds every tween this modifier starts, flash loop included, so _CleanupBubble can kill them
	/// together; it is set to null there.
	/// </summary>
	private List<Tweener> _tweeners;
	private System.Random _random;
	private float _flashTimer;
	private float _bubbleTimer;
	private float _verticalForce;
	private float _toAngle;
	private string _resourceName;
	private float _brickScale;
	private int _rotateDirection;
	private bool _flashing;
	private float _wobbleTime;
	private AudioEffect _audioEffect;
	private float _bubbleScale;
    private GameStats _gameStats;
	
	public BubbleBrickModifier(Tower tower, string resourceName, float brickscale = 1f, float bubbleScale = 1f) : base(null)
	{
		_tower = tower;
		_resourceName = resourceName;
		_brickScale = brickscale;
		_random = new System.Random();
		_flashing = false;
		_tweeners = new List<Tweener>();
		_bubbleScale = bubbleScale;
	}
	
	public override void Cleanup()
	{
		if (_brick != null) {
			_brick.collisionEnter -= _HandleBrickCollision;
		}
		
		if (_bubbleCollisionHandler != null) {
			_bubbleCollisionHandler.triggerEnter -= _HandleBubbleCollision;
		}
		
		if (_audioEffect != null) {
			_audioEffect.Cleanup();
		}
			
		_CleanupBubble();
	}
	
	/// <summary>
	/// Kills live tweens, lets the brick stabilize again and removes the bubble child by its
	/// resource name; reached from Cleanup and at the end of _RemoveBubble.
	/// </summary>
	private void _CleanupBubble()
	{
		if (_tweeners != null) {
			foreach (Tweener tweener in _tweeners) {
				if (tweener != null && tweener.IsActive()) {
					tweener.Kill();
				}
			}
			_tweeners = null;
		}
		
		if (_brick != null) {
			_brick.AllowStabilize();
			
			if (_bubbleObject != null) {
				_brick.RemoveChild(_resourceName);
			}
		}
		
		_bubbleObject = null;
		_bubbleCollisionHandler = null;
	}
	
	public override void Apply()
	{
		_brick.gravityScale = 1f;
		_brick.BlockStabilize();
		
		_bubbleObject = _brick.AddChild(new BrickChildStruct(_resourceName, true));
		
		Vector3 scale = _bubbleObject.transform.localScale;
		scale.y = scale.x = _bubbleScale;
		
		_bubbleCollisionHandler = _bubbleObject.AddComponent<CollisionHandler>();
		_bubbleCollisionHandler.triggerEnter += _HandleBubbleCollision;
		
		_brick.collisionEnter += _HandleBrickCollision;
		
		_brick.ignoreInHeightCalculations = true;
		
		if (_random.Next(0, 2) == 0) {
			_rotateDirection = 1;
		} else {
			_rotateDirection = -1;
		}
		
		// The brick tilts 3 to 12 degrees from its current angle in the random direction, e.g. z =
		// 10, a draw of 5 and direction -1 give 5; _SlowRotation then turns 20 more degrees the
		// same way.
		_toAngle = UnityEngine.Random.Range(_ROTATION_RANGE_MIN, _ROTATION_RANGE_MAX) * _rotateDirection + _brick.rotation.eulerAngles.z;
		_tweeners.Add(DOTween.To(() => { return _brick.rotation; }, x => { _brick.rotation = x; }, new Vector3(0f, 0f, _toAngle), _ROTATION_TIME)
			.SetEase(Ease.OutElastic).OnComplete(_SlowRotation));
			
		_tweeners.Add(_bubbleObject.transform.DORotate(new Vector3(0f, 0f, _bubbleObject.transform.rotation.eulerAngles.z + 50 * _rotateDirection), 3f).SetEase(Ease.Linear));
		
		// Used until the tween below first updates it; that tween eases the force from 21.5 to 18
		// times the brick scale over one second, e.g. 43 down to 36 at scale 2.
		_verticalForce = 17.5f * _brickScale;
		_tweeners.Add(DOTween.To(_UpdateBrickPosition, 21.5f * _brickScale, 18f * _brickScale, _ROTATION_TIME).SetEase(Ease.Linear));
		// Both tweens run from 0 to 0, so they act only as timers: flashing starts after 2 seconds
		// and the bubble pops after 3.
		_tweeners.Add(DOTween.To(() => { return _bubbleTimer; }, x => { _bubbleTimer = x; }, 0f, _BUBBLE_TIME_OUT).OnComplete(_RemoveBubble));
		_tweeners.Add(DOTween.To(() => { return _flashTimer; }, x => { _flashTimer = x; }, 0f, _BUBBLE_FLASH).OnComplete(_FlashBubble));
		
		_wobbleTime = 0f;
	}

	public override void FixedUpdate()
	{
		if (_brick.solid) {
			_RemoveBubble();
		}
		
		bool result = _brick.AddForce(new Vector3(0, _verticalForce, 0), ForceMode2D.Force);

		if (!result) {
			_RemoveBubble();
		}
			
		// Wobble stops once flashing starts so it does not overwrite the flash tween's scale; the
		// sines add 0 to 0.05 per axis, y at half the rate of x.
		if (!_flashing && _bubbleObject != null) {
			
			float wobblePointA = Mathf.Sin(_wobbleTime * 20f) + 1;
			float wobblePointB = Mathf.Sin(_wobbleTime * 10f) + 1;
			
			_bubbleObject.transform.localScale = new Vector3(_bubbleScale + 

			                                                 (wobblePointA) * _BUBBLE_WOBBLE_SCALE_MULTIPLIER, 
			                                                 _bubbleScale + (wobblePointB) * _BUBBLE_WOBBLE_SCALE_MULTIPLIER, 1f);

		}
		
		_wobbleTime += Time.deltaTime;
	}

    public void SetGameStats(GameStats gameStats)
    {
        _gameStats = gameStats;
    }

	/// <summary>
	/// Copies only the constructor settings; runtime state and _gameStats are not carried over.
	/// </summary>
	public override AbstractBrickModifier Clone()
	{
		return new BubbleBrickModifier(_tower, _resourceName, _brickScale, _bubbleScale);
	}
	
	/// <summary>
	/// Loops with _HandleShrinkFinished, growing by 0.2 and shrinking back every 1/6 second, until
	/// _CleanupBubble clears the bubble object.
	/// </summary>
	private void _FlashBubble()
	{
		_flashing = true;
		
		if (_bubbleObject != null) {
			
			_tweeners.Add(_bubbleObject.transform.DOScale(_bubbleScale + 0.2f, (1f/12f) * 2f).OnComplete(_HandleShrinkFinished));
		}

	}
	
	private void _HandleShrinkFinished()
	{
		if (_bubbleObject != null) {
			_tweeners.Add(_bubbleObject.transform.DOScale(1f, (1f/12f) * 2f).OnComplete(_FlashBubble));
		}
	}

	private void _SlowRotation()
	{
		float toAngle = _toAngle + 20 * _rotateDirection;
		
		_tweeners.Add(DOTween.To(() => { return _brick.rotation; }, x => { _brick.rotation = x; }, new Vector3(0f, 0f, toAngle), 2f).SetEase(Ease.InQuad));
	}
	
	private void _RemoveBubble()
	{
		_RemoveBubble(false);
	}
	
	/// <summary>
	/// stomped is true only when a contact ended the bubble; only then is PostBubbleBrickModifier
	/// applied.
	/// </summary>
	private void _RemoveBubble(bool stomped)
	{
		if (_brick != null) {
            if (stomped)
            {
                PostBubbleBrickModifier modifier = new PostBubbleBrickModifier();
                modifier.SetGameStats(_gameStats);
                _brick.ApplyModifier(modifier);
                
            }
		}
		
		if (_brick != null) {
			// Picks the pop particle from the brick's larger side over its scale, rounded and
			// clamped to 2..4; e.g. width 3.4 and height 1 at scale 1 give BUBBLE_POP_PARTICLE_3,
			// a side of 6 gives 4.
			int bubbleScale = Mathf.RoundToInt(Mathf.Max(_brick.width / _brick.scale, _brick.height / _brick.scale));
			bubbleScale = Mathf.Min(bubbleScale, 4);
			bubbleScale = Mathf.Max(bubbleScale, 2);
			
			string particleName = "BUBBLE_POP_PARTICLE_" + bubbleScale;
			
			if (_bubbleObject != null) {
				GameObject particleObject = Singleton<ResourceManager>.instance.InstantiateByName(particleName, _bubbleObject.transform.position, null);
				WBTools.SetLayerRecursively(particleObject, _bubbleObject.layer, WBTools.LayerType.ANY);
				ParticleSystem particleSystem = particleObject.GetComponent<ParticleSystem>();
				UnityEngine.Object.Destroy(particleObject, particleSystem.main.duration);
				
				_audioEffect = new RandomAudioEffect(new string[]{"SFX_BUBBLE_POP"}, 1f, 0f, 0.95f, 1.05f);
				_audioEffect.Start();
			}
		}
		
		if (_brick != null) {
			_brick.ignoreInHeightCalculations = false;
			_verticalForce = 0f;
			_brick.RemoveModifier(this);
			_brick.collisionEnter -= _HandleBrickCollision;
		}
		
		if (_bubbleCollisionHandler != null) {
			_bubbleCollisionHandler.triggerEnter -= _HandleBubbleCollision;
		}
		
		_CleanupBubble();
		_OnComplete();
	}

	private void _UpdateBrickPosition(float pNewValue)
	{
		_verticalForce = pNewValue;
	}

	private void _HandleBubbleCollision(Collider2D collider)
	{
		if (collider.gameObject.tag == "currentBrick") {
			_RemoveBubble(true);
		}
	}

	private void _HandleBrickCollision(Brick obj, Collision2D collision)
	{
		// A null collision counts as a stomp; otherwise only a hit by the tower's last brick or
		// the currentBrick object pops it.
		if (collision == null) {
			_RemoveBubble(true);
			return;
		}
		
		TowerPart colliderTowerPart = TowerPartColliderManager.GetTowerPart(collision.collider);
		Brick lastBrick = _tower.GetLastBrick();
		
		if (lastBrick != null && lastBrick == colliderTowerPart) {
			_RemoveBubble(true);

		} else if (collision.gameObject.tag == "currentBrick") {
			_RemoveBubble(true);
		}		
	}
}
