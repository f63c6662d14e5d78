/*
 * Slows a falling brick and hangs a balloon above it. Apply caps the horizontal speed, starts the
 * drop speed at its maximum, plays a puff made from a growing, fading copy of the brick graphic,
 * and requests the balloon and string world objects. Once both are initialized they tween in and
 * the modifier becomes active. Update then lowers the drop speed toward its minimum and stretches
 * or pulls in the string as the move-down input is pressed and released. Brick control, the
 * gameplay controller and the game controller must be injected before Apply.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SlowBrickModifier : AbstractBrickModifier, IBrickControlInjectable, IGamePlayControllerInjectable, IGameControllerInjectable
{
	private const float _MAX_BRICK_SPEED = 1.0f;
	private const float _MIN_DROP_SPEED = 3.0f;
	private const float _MAX_DROP_SPEED = 6.0f;
	private const float _MAX_STRING_EXTENSION = 2.0f;
	private const float _DROP_SPEED_DECREASE_SPEED = 8.0f;
	private const float _BALLOON_SPAWN_TIME = 0.4f;
	private const int _STRING_LENGTH = 3;
	/// <summary>
	/// Serves as the multiplier on both axes of the string's scale: x is 3 times the balloon's x
	/// scale and y is 3 times the balloon distance.
	/// </summary>
	private const float _STRING_SCALE_X = _STRING_LENGTH;
	private const float _BALLOON_CATCHUP_SPEED = 10.0f;
	private const float _DEFAULT_SCALE = 1.0f;
	private const float _SCALE_PER_STACKED_MODIFIER = 1.0f;
	private const float _SCALE_TIME = 0.3f;
	private const float _START_SCALE = 0.0001f;

	private float _maxDropSpeed;
	private float _prevValue;

	private BrickControl _brickControl;
	
	private bool _active;

	private bool _scaling;

	private float _targetBalloonDistance;
	private float _currentBalloonDistance;
	private float _maxBalloonDistance;
	
	private bool _growing;
	private bool _dropping;

	private float _targetScale;
	
	private GameObject _brickGraphicClone;
	private WorldObject _balloon;
	private WorldObject _balloonString;
	private GameObject _brickGraphic;
	
	private AbstractGamePlayController _gamePlayController;
	private AbstractGameController _gameController;

	public SlowBrickModifier(bool growing = false, bool dropping = true, float prevValue = 0.0f) : base(null)
	{
		_growing = growing;
		_dropping = dropping;
		// Here _active is false and _balloon is null, and value is nonzero, so the call only
		// stores _prevValue. A press already held at creation doesn't count as a new press until
		// it is released.
		if (prevValue != 0.0f)
		{
			_HandleMoveDown(prevValue);
		}
	}

	public override void Cleanup()
	{
		if (_balloon != null)
		{
			_balloon.init -= _HandleBalloonInitialized;
			_balloon.Cleanup();
		}

		if (_balloonString != null)
		{
			_balloonString.init -= _HandleBalloonStringInitialized;
			_balloonString.Cleanup();
		}

		if (_brickGraphicClone != null)
		{
			Object.Destroy(_brickGraphicClone);
		}
		
		_RemoveEventListeners();
		
		MaterialUtil.CleanupMaterials(this);
		DoTweenUtil.CleanupTweens(this);
	}

	private void _RemoveEventListeners()
	{
		if (_brickControl != null)
		{
			_brickControl.moveDown -= _HandleMoveDown;
		}
		
		if (_brick != null)
		{
			_brick.collisionEnter -= _HandleCollision;
			_brick.modifierApply -= _HandleModifierApplied;
		}
		
		if (_gamePlayController != null)
		{
			_gamePlayController.replaceBrick -= _HandleBrickReplaced;
		}
	}
	
	public override void Apply()
	{
		_brickGraphic = _brick.GetChildObject("Graphic");
		// The copy is a one-shot puff. Over 0.3 s it scales to 2 and fades out on its own material
		// copy, then _HandleScaleDownComplete destroys it.
		_brickGraphicClone = (GameObject)Object.Instantiate(_brickGraphic,
			_brickGraphic.transform.position, _brickGraphic.transform.rotation);

		Material material = (Material)Object.Instantiate(_brick.GetMainGraphicMaterial());
		MaterialUtil.AddMaterial(this, material);
		_brickGraphicClone.GetComponent<SpriteRenderer>().material = material;

		DoTweenUtil.AddTween(
			this,
			_brickGraphicClone.transform.DOScale(2.0f, _SCALE_TIME)
				.OnComplete(_HandleScaleDownComplete)
		);
		DoTweenUtil.AddTween(
			this,
			_brickGraphicClone.GetComponent<SpriteRenderer>().DOFade(0.0f, _SCALE_TIME)
		);
		
		// The rest distance is the brick's larger side, and growth may reach 2 past it. A 1×2
		// brick gives a target of 2 and a maximum of 4.
		_targetBalloonDistance = (_brick.height > _brick.width ? _brick.height : _brick.width);
		_maxBalloonDistance = _targetBalloonDistance + _MAX_STRING_EXTENSION;
		_currentBalloonDistance = 0.0f;
		
		_maxDropSpeed = _MAX_DROP_SPEED;
		
		List<LargeBrickModifier> largeBrickModifiers = _brick.GetModifiers<LargeBrickModifier>();
		// The balloon is one unit larger per LargeBrickModifier already on the brick, so two of
		// them give a scale of 3.
		_targetScale = _DEFAULT_SCALE + largeBrickModifiers.Count * _SCALE_PER_STACKED_MODIFIER;
		
		_balloonString = new WorldObject();
		_balloonString.init += _HandleBalloonStringInitialized;
		// The world objects report readiness through their init events. Nothing balloon-related
		// starts until _CheckBalloonInitialized sees both ready.
		_gameController.RequestWorldObject(_balloonString, "BALLOON_STRING", _brickGraphic.transform.position, _brickGraphic.layer);
		
		_balloon = new WorldObject();
		_balloon.init += _HandleBalloonInitialized;
		_gameController.RequestWorldObject(_balloon, "BALLOON", _brickGraphic.transform.position, _brickGraphic.layer);
		
		_brickControl.maxBrickSpeed = _MAX_BRICK_SPEED;
		_brickControl.maxBrickDropSpeed = _maxDropSpeed;

		_brick.collisionEnter += _HandleCollision;
		_brick.modifierApply += _HandleModifierApplied;
		
		_OnComplete();
	}
	
	public override void Update()
	{
		// Once the brick turns physical, slowing stops for good and every subscription is dropped.
		// The balloon keeps following the graphic.
		if (_active && _brick.physical)
		{
			_active = false;
			_RemoveEventListeners();
		}
		
		if (_brickGraphic == null)
		{
			_brickGraphic = _brick.GetChildObject("Graphic");
		}
		
		if (_active)
		{
			// Drop speed falls by 8 per second and stops at 3, so going from 6 to 3 takes 0.375 s.
			_maxDropSpeed = Mathf.Max(_MIN_DROP_SPEED, _maxDropSpeed - Time.deltaTime * _DROP_SPEED_DECREASE_SPEED);
			_brickControl.maxBrickDropSpeed = _maxDropSpeed;
			if (!_scaling && _balloon != null && !_brickControl.paused)
			{
				if (_growing)
				{
					// The check comes before the increment, so growth can overshoot the maximum by
					// one frame's step.
					if (_currentBalloonDistance >= _maxBalloonDistance)
					{
						_growing = false;
					}
					// The string lengthens at the drop speed minus 1. That is 5 units/s just after
					// a press, easing to 2 units/s as the drop speed decays.
					_currentBalloonDistance += (_maxDropSpeed - _MAX_BRICK_SPEED) * Time.deltaTime;
				}
				else if (!_dropping && _currentBalloonDistance > _targetBalloonDistance)
				{
					// After release the balloon is pulled back toward its rest distance at 10
					// units per second.
					_currentBalloonDistance -= _BALLOON_CATCHUP_SPEED * Time.deltaTime;
				}
			}
		}
		
		if (_balloon != null && _brickGraphic != null)
		{
			_balloon.globalPosition = _brickGraphic.transform.position
				+ new Vector3(0.0f, _currentBalloonDistance);
		}
		
		if (_balloonString != null)
		{
			// The string's y scale follows the balloon distance, so a distance of 2 gives a y
			// scale of 6.
			_balloonString.localScale = new Vector3(_STRING_SCALE_X * _balloon.localScale.x, _currentBalloonDistance * _STRING_SCALE_X);
			_balloonString.globalPosition = _brickGraphic.transform.position;
		}
	}
	
	public void SetBrickControl(BrickControl brickControl)
	{
		_brickControl = brickControl;
		// This subscribes at injection, before Apply. _HandleMoveDown ignores presses until the
		// spawn tweens finish.
		_brickControl.moveDown += _HandleMoveDown;
	}
	
	public void SetGamePlayController(AbstractGamePlayController gamePlayController)
	{
		_gamePlayController = gamePlayController;
		_gamePlayController.replaceBrick += _HandleBrickReplaced;
	}
	
	public void SetGameController(AbstractGameController gameController)
	{
		_gameController = gameController;
	}
	
	public override AbstractBrickModifier Clone()
	{
		return new SlowBrickModifier(_growing, _dropping, _prevValue);
	}
	
	private void _CheckBalloonInitialized()
	{
		// Whichever init event arrives second starts the spawn tweens.
		if (_balloon != null && _balloon.initialized
			&& _balloonString != null && _balloonString.initialized)
		{
			DoTweenUtil.AddTween(
				this,
				DOTween.To(
				() => { return 0.0f; },
				(float x) => { _currentBalloonDistance = x; },
				_targetBalloonDistance, _BALLOON_SPAWN_TIME)
			);
			
			_balloon.localScale = new Vector3(_START_SCALE, _START_SCALE);
			DoTweenUtil.AddTween(
				this,
				DOTween.To(
				() => { return _balloon.localScale; },
				(Vector3 x) => { _balloon.localScale = x; },
				new Vector3(_targetScale, _targetScale, _targetScale), _BALLOON_SPAWN_TIME)
			);
			
			_balloonString.localScale = new Vector3(_START_SCALE, _START_SCALE);
			DoTweenUtil.AddTween(
				this,
				DOTween.To(
				() => { return _balloonString.localScale; },
				(Vector3 x) => { _balloonString.localScale = x; },
				new Vector3(_STRING_LENGTH * _targetScale, _targetBalloonDistance * _STRING_LENGTH), _BALLOON_SPAWN_TIME)
					.OnComplete(_HandleBalloonSpawnComplete)
			);
		}
	}
	
	private void _HandleBalloonInitialized(WorldObject worldObject)
	{
		worldObject.init -= _HandleBalloonInitialized;
		
		_CheckBalloonInitialized();
	}
	
	private void _HandleBalloonStringInitialized(WorldObject worldObject)
	{
		worldObject.init -= _HandleBalloonStringInitialized;
		
		_CheckBalloonInitialized();
	}
	
	private void _HandleMoveDown(float value)
	{
		// Rising edge: the first nonzero value after zero resets the drop speed to its maximum and
		// starts stretching the string.
		if (_active && _balloon != null && value > 0.0f && _prevValue == 0.0f)
		{
			string[] resourceNames =
			{
				"SFX_BALLOON_DOWN_1", "SFX_BALLOON_DOWN_2"
			};

			new RandomAudioEffect(resourceNames, 1.0f, 0.0f, 0.95f, 1.05f).Start();

			_maxDropSpeed = _MAX_DROP_SPEED;
			_brickControl.maxBrickDropSpeed = _maxDropSpeed;
			
			_growing = true;
			_dropping = true;
		}

		// Falling edge: releasing stops both growth and dropping, so Update pulls the balloon
		// back.
		if (value == 0.0f && _prevValue > 0.0f)
		{
			_dropping = false;
			_growing = false;
		}
		
		_prevValue = value;
	}
	
	private void _HandleBrickReplaced(Brick obj, bool forced)
	{
		_targetBalloonDistance = (_brick.height > _brick.width ? _brick.height : _brick.width);
		_maxBalloonDistance = _targetBalloonDistance + _MAX_STRING_EXTENSION;
	}
	
	private void _HandleModifierApplied(AbstractBrickModifier modifier)
	{
		// A new LargeBrickModifier rescales the balloon to 1 plus the current count. _scaling
		// freezes distance changes until the tween ends, and the brick's new size resets the
		// distances once its own scaling completes.
		if (modifier is LargeBrickModifier)
		{
			(modifier as LargeBrickModifier).scaleCompleted += _HandleScaleCompleted;
			List<LargeBrickModifier> largeBrickModifiers = _brick.GetModifiers<LargeBrickModifier>();
			float targetScale = _DEFAULT_SCALE + largeBrickModifiers.Count * _SCALE_PER_STACKED_MODIFIER;
			DoTweenUtil.AddTween(this,
				DOTween.To(
				() => { return _balloon.localScale; },
				(Vector3 x) => { _balloon.localScale = x; },
				new Vector3(targetScale, targetScale, targetScale), _SCALE_TIME)
					.OnComplete(_HandleBalloonScaleComplete)
			);
			
			_scaling = true;
		}
	}
	
	private void _HandleScaleCompleted(LargeBrickModifier modifier)
	{
		modifier.scaleCompleted -= _HandleScaleCompleted;
		_targetBalloonDistance = (_brick.height > _brick.width ? _brick.height : _brick.width);
		_maxBalloonDistance = _targetBalloonDistance + _MAX_STRING_EXTENSION;
	}
	
	private void _HandleBalloonScaleComplete()
	{
		_scaling = false;
	}
	
	private void _HandleBalloonSpawnComplete()
	{
		_active = true;
	}
	
	private void _HandleCollision(Brick brick, Collision2D collision)
	{
		// The world objects are cleaned and nulled before Cleanup, so Cleanup skips them and only
		// removes listeners, materials and tweens.
		_balloon.Cleanup();
		_balloon = null;
		
		_balloonString.Cleanup();
		_balloonString = null;
		
		Cleanup();
	}
	
	private void _HandleScaleDownComplete()
	{
		Object.Destroy(_brickGraphicClone);
	}
}
