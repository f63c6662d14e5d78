/*
 * Brick wraps one tower piece's GameObject and keeps its physics, graphic, child objects and
 * modifiers in step with it. _Init wires the CollisionHandler and the optional
 * BrickMovementController, re-applies graphic modifiers and cached children, then builds the
 * graphic and forces a bounds recompute. Each frame Update runs the modifiers and a velocity-based
 * stability timer, while the top, bottom, width and height getters recompute cached collider
 * bounds at most once per frame. MakePhysical drops the movement controller, switches the
 * rigidbody type and raises makePhysical then placed. Most state changes are re-broadcast through
 * events for listeners.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Describes a child object to spawn under the brick's graphic; resourceName also serves as the key
/// in the brick's child dictionary and for removal.
/// </summary>
public struct BrickChildStruct
{
	public string resourceName;
	public bool matchRotation;

	// =================================================
	public BrickChildStruct(string resourceNameIn, bool matchRotationIn = false)
	{
		resourceName = resourceNameIn;
		matchRotation = matchRotationIn;
	}
}


/// <summary>
/// Towers piece with pooling hooks (Remove, Cleanup) and a re-runnable _Init that rebuilds graphic,
/// children and modifier effects from cached data.
/// </summary>
public class Brick : TowerPart
{
	// ============================================
	// CONSTANTS
	// ============================================
	// Tags
	public const string CURRENT_BRICK_TAG = "currentBrick";
	public const string ROTATE_TRIGGERS_TAG = "rotateTriggers";
	public const string UNDEFINED_TAG = "undefined";
	public const string TOWER_TAG = "tower";

	// General
	private const float _COLLISION_SHAPE_SHRINK_AMOUNT = 0.15f;
	private const float _DEFAULT_FRICTION = 0.4f;

	// Stable
	private const float _STABLE_VELOCITY = 0.5f;
	/// <summary>
	/// Seconds the velocity must stay below _STABLE_VELOCITY on both axes before stable is set.
	/// </summary>
	private const float _STABLE_TIME = 1f;

	// Bounds and Thresholds
	private const float _MOVEMENT_THRESHOLD = 0.05f;
	/// <summary>
	/// Degrees of z-rotation change that trigger a bounds recompute in _UpdateBounds.
	/// </summary>
	private const float _ROTATTION_THRESHOLD = 3f;
	/// <summary>
	/// Used both as the scale change that triggers a bounds recompute and as the x step between
	/// raycasts in IsTopBrick.
	/// </summary>
	private const float _SCALE_THRESHOLD = 0.1f;

	// Planted mid air check
	private const float _PLACED_MID_AIR_CHECK_DISTANCE = 1.0f;

	// ============================================
	// VARS
	// ============================================
	// When brick is pasued, a collision handler is used to keep track of collisions while not allowing them to do anything
	private CollisionHandler _brickCollisionHandler;

	// For regular brick
	private bool _updatedBoundsThisFrame;

	// Cached data
	private Dictionary<string, GameObject> _children = new Dictionary<string, GameObject>();
	/// <summary>
	/// Replayed through _OnAddChild on every _Init so listeners learn of the children again;
	/// RemoveChild drops every entry with the removed name.
	/// </summary>
	private List<BrickChildStruct> _cachedBrickChildStructs = new List<BrickChildStruct>();
	/// <summary>
	/// Cleared by BlockStabilize (and so by Die); while false, Update skips the stability timer
	/// entirely.
	/// </summary>
	private bool _allowStabilize = true;
	private float _cachedWidth;
	private float _cachedHeight;
	/// <summary>
	/// Top starts at MinValue and bottom at MaxValue until the first _UpdateBounds recompute
	/// replaces them.
	/// </summary>
	private float _cachedTop = Single.MinValue;
	private float _cachedBottom = Single.MaxValue;
	/// <summary>
	/// Position, rotation and scale at the last recompute; _UpdateBounds compares against these to
	/// decide whether to recompute.
	/// </summary>
	private Vector3 _prevPos = Vector3.zero;
	private float _prevZRotation;
	private float _prevScale;
	/// <summary>
	/// Added twice, once per side, to the cached width and height; 0.15 while a movement controller
	/// is attached, 0.005 once it is removed, 0 after PrepareForView.
	/// </summary>
	private float _colliderSizeShrinkAmount = 0f;

	// Modifiers
	private List<AbstractBrickModifier> _modifiers;

	// Solid
	private bool _solid = false;

	// Paused
	private bool _paused;

	// STABLE
	private float _stableTimer;

	// Brick Data
	private string _currentGraphic;
	/// <summary>
	/// Kept so Cleanup can kill a MoveUp tween that is still running.
	/// </summary>
	private Tweener _moveUpTweener;

	// Graphic
	private Material _mainGraphicMaterial;
	/// <summary>
	/// Keywords remembered so they are enabled again on every material fetched after the graphic is
	/// rebuilt.
	/// </summary>
	private List<string> _enabledMaterialProperties;

	// SIGNALS
	public event Action<Brick, Collision2D> collisionEnter;

	public event Action<Brick> collisionExit;

	public event Action brickAddedToTower;
	public event Action<Brick> makePhysical;
	public event Action<Brick> placed;

	public event Action<Brick, bool> solidChanged;

	// modifier
	public event Action<AbstractBrickModifier> modifierApply;

	/// <summary>
	/// The int is the position the modifier held, or for RemoveModifierAt&lt;T&gt; the per-type
	/// count passed in.
	/// </summary>
	public event Action<AbstractBrickModifier, int> modifierRemove;

	// GRAPHIC
	public event Action<Brick, string> updateGraphic;
	public event Action<Brick, string> enableMaterialKeyword;

	// CHILD
	public event Action<TowerPart, BrickChildStruct, int> addChild;
	/// <summary>
	/// Raised by RemoveChild even when no child with that name existed.
	/// </summary>
	public event Action<TowerPart, string> removeChild;

	// ROTATION
	public event Action brickRotated;

	// ============================================
	// PROPERTIES
	// ============================================
	public BrickMovementController brickMovementController { get; private set; }

	/// <summary>
	/// Combined with brickPack to form the default graphic resource name in _Init.
	/// </summary>
	public string resourceId { get; private set; }

	public bool physical { get; private set; }

	/// <summary>
	/// Cleared as soon as velocity reaches the threshold on either axis, whereas hasBeenStable is
	/// only ever set to true in this class.
	/// </summary>
	public bool stable { get; private set; }

	public bool hasBeenStable { get; private set; }

	/// <summary>
	/// Reads as 1 and ignores writes when the brick has no own rigidbody.
	/// </summary>
	public float gravityScale
	{
		get { return _hasRigidBody ? _rigidBody.gravityScale : 1f; }
		set
		{
			if (_hasRigidBody)
			{
				_rigidBody.gravityScale = value;
			}
		}
	}

	public bool solid
	{
		get { return _solid; }
		set { _SetSolid(value); }
	}

	public float zRotation
	{
		// Unity euler angles, so the value lies in 0 to 360; 0 without a game object.
		get { return hasGameObject ? _gameObject.transform.rotation.eulerAngles.z : 0f; }
	}

	public bool dead { get; private set; }

	public bool paused
	{
		get { return _paused; }
		set { _SetPaused(value); }
	}

	public GameObject graphic
	{
		get { return _graphic; }
	}

	public PhysicsMaterial2D physicsMaterial
	{
		set { _SetPhysicsMaterial(value); }
	}

	/// <summary>
	/// True when the game object's name contains the marker "[TEMP]".
	/// </summary>
	public bool hasTempGameObject
	{
		get { return hasGameObject && _gameObject.name.IndexOf("[TEMP]") != -1; }
	}

	public string brickPack { get; private set; }

	// =================================================
	// SETUP
	#region SETUP

	// =================================================
	public Brick(string resourceIdIn, GameObject startParent = null) : base(startParent)
	{
		resourceId = resourceIdIn;
		// Pack used when none is given; also appended to resourceId for the default graphic name.
		brickPack = "_DEFAULT_PACK";
		_modifiers = new List<AbstractBrickModifier>();
		_enabledMaterialProperties = new List<string>();
		canBeZapped = true;
	}

	// =================================================
	public Brick(string resourceIdIn, string brickPackIn, GameObject startParent = null) : base(startParent)
	{
		resourceId = resourceIdIn;
		brickPack = brickPackIn;
		_modifiers = new List<AbstractBrickModifier>();
		_enabledMaterialProperties = new List<string>();
		canBeZapped = true;
	}

	// =================================================
	protected override void _Init()
	{
		// Base initialisation must run first so colliders, _gameObject and layer are available
		// below.
		base._Init();

		// Set as current brick layer
		foreach (var currentCollider in colliders)
		{
			// Each collider's object and its descendants are moved onto the brick object's layer.
			currentCollider.gameObject.SetLayerRecursively(gameObject.layer);
		}

		// Collision handler
		_brickCollisionHandler = _gameObject.GetComponent<CollisionHandler>();
		// Unsubscribed again in Cleanup and PrepareForView; _Init does not unsubscribe first, so
		// each handler pairing relies on those calls between inits.
		_brickCollisionHandler.collisionEnter += _HandleCollisionEnter;
		_brickCollisionHandler.collisionExit += _HandleCollisionExit;

		// Remove previous movement controller from merging
		if (brickMovementController != null)
		{
			brickMovementController.brickRotated -= _HandleBrickRotated;
			brickMovementController = null;
		}

		// Current brick for tower
		brickMovementController = _gameObject.GetComponent<BrickMovementController>();
		if (brickMovementController != null)
		{
			brickMovementController.colliders = colliders;
			brickMovementController.brick = this;

			// Break up trigger
			if (gameWorldTransform != null && !physical)
			{
				// Triggers are split only when a game world transform exists and the brick is not
				// yet physical; _SetGameWorldTransform covers a transform that arrives later.
				brickMovementController.SeperateTriggers();
			}

			brickMovementController.brickRotated += _HandleBrickRotated;
			brickMovementController.brickCollisionHandler = _brickCollisionHandler;
			// A controlled brick uses the 0.15 shrink, which is also passed to the controller.
			_SetColliderSizeShrinkAmount(_COLLISION_SHAPE_SHRINK_AMOUNT);
		}

		if (physical)
		{
			// A brick already physical re-runs MakePhysical, which removes the controller just
			// fetched and raises makePhysical and placed again.
			MakePhysical();
		}

		// Recreate graphic modifiers
		if (_modifiers != null)
		{
			// Iterates a copy because RemoveModifier and ApplyModifier change _modifiers. Clones
			// are appended at the end, so [A, G, B] with graphic modifier G becomes [A, B, G'].
			var modifierList = new List<AbstractBrickModifier>(_modifiers.ToArray());
			foreach (var modifier in modifierList)
			{
				if (modifier is IBrickGraphicModifier)
				{
					RemoveModifier(modifier);
					ApplyModifier(modifier.Clone());
				}
			}
		}

		// Setup child again
		foreach (var child in _children.Values)
		{
			// Local scale is saved and restored because reparenting can change it.
			var scale = child.transform.localScale;
			child.transform.parent = _graphic.transform;
			child.transform.localScale = scale;
		}

		foreach (var brickChildStruct in _cachedBrickChildStructs)
		{
			// Only re-raises addChild for cached children; nothing is instantiated here.
			_OnAddChild(brickChildStruct, layer);
		}

		if (_currentGraphic == null)
		{
			// Default graphic is resourceId plus brickPack, for example "red" + "_DEFAULT_PACK".
			_currentGraphic = resourceId + brickPack;
		}

		UpdateGraphic(_currentGraphic);

		// Forced so the cache is filled even though position, rotation and scale match the
		// previous values.
		_UpdateBounds(true);
	}

	#endregion

	// ================================================
	// POOLING
	#region POOLING

	// =================================================
	public override void Remove(bool countAsBrickCount)
	{
		// The game object is handed to BrickHelper and cleared before the base removal runs.
		_RemoveBrick(countAsBrickCount);
		base.Remove(countAsBrickCount);
	}

	// =================================================
	public override void Cleanup()
	{
		// Only a tween that is still active is killed; the reference is cleared either way below.
		if (_moveUpTweener != null && _moveUpTweener.IsActive())
		{
			_moveUpTweener.Kill();
		}

		if (_mainGraphicMaterial != null)
		{
			// The material came from Renderer.material, which Unity instantiates per renderer, so
			// it is destroyed here.
			UnityEngine.Object.Destroy(_mainGraphicMaterial);
			_mainGraphicMaterial = null;
		}

		_moveUpTweener = null;

		if (_modifiers != null)
		{
			// Iterates an array copy; modifiers are cleaned up but remain in _modifiers.
			var modifiers = _modifiers.ToArray();
			foreach (var modifier in modifiers)
			{
				modifier.Cleanup();
			}
		}

		if (_brickCollisionHandler != null)
		{
			// Collision handler
			_brickCollisionHandler.collisionEnter -= _HandleCollisionEnter;
			_brickCollisionHandler.collisionExit -= _HandleCollisionExit;
		}

		if (brickMovementController != null)
		{
			// Unhook before destroying so the controller cannot call back into this brick.
			brickMovementController.brickRotated -= _HandleBrickRotated;
			UnityEngine.Object.Destroy(brickMovementController);
			brickMovementController = null;
		}

		base.Cleanup();
	}

	// =================================================
	private void _RemoveBrick(bool countAsBrickCount)
	{
		// A second call after removal does nothing, since _gameObject is already null.
		if (_gameObject == null)
		{
			return;
		}

		BrickHelper.RemoveBrick(_gameObject, countAsBrickCount);
		_gameObject = null;
		hasGameObject = false;
	}

	#endregion

	// ============================================
	// UPDATE
	#region UPDATE

	// =================================================
	// To keep stable checks using only a flag to check
	public override void Update()
	{
		base.Update();

		// Reset so the first bounds query of the frame may recompute and later queries reuse the
		// cache.
		_updatedBoundsThisFrame = false;

		// Update modifiers
		var modifiers = new AbstractBrickModifier[_modifiers.Count];
		_modifiers.CopyTo(modifiers);

		foreach (var modifier in modifiers)
		{
			modifier.Update();
		}

		// Stable
		if (_allowStabilize && physical && _hasRigidBody)
		{
			if (Mathf.Abs(_rigidBody.velocity.x) < _STABLE_VELOCITY && Mathf.Abs(_rigidBody.velocity.y) < _STABLE_VELOCITY)
			{
				_stableTimer += Time.deltaTime;
				if (_stableTimer >= _STABLE_TIME)
				{
					stable = true;
					hasBeenStable = true;
				}
			}
			else
			{
				stable = false;
				_stableTimer = 0f;
			}
		}
	}

	// ===================================================
	// PUBLIC FUNC

	// =================================================
	public override void FixedUpdate()
	{
		// Update modifiers
		var modifiers = new AbstractBrickModifier[_modifiers.Count];
		// Copied for the same reason as in Update.
		_modifiers.CopyTo(modifiers);

		foreach (var modifier in modifiers)
		{
			modifier.FixedUpdate();
		}
	}

	// =================================================
	public bool AddForce(Vector2 force, ForceMode2D mode)
	{
		// Prefers the brick's own body and falls back to a parent body; returns false when neither
		// exists.
		if (_hasRigidBody)
		{
			_rigidBody.AddForce(force, mode);
			return true;
		}
		else if (_hasParentRigidBody)
		{
			_parentRigidBody.AddForce(force, mode);
			return true;
		}
		return false;
	}

	#endregion

	// ==========================================
	// GRAPHIC
	#region GRAPHIC

	// =================================================
	public Material GetMainGraphicMaterial()
	{
		// Cached until UpdateGraphic or Cleanup destroys it; returns null when there is no
		// graphic.
		if (_mainGraphicMaterial != null)
		{
			return _mainGraphicMaterial;
		}

		if (_hasGraphic)
		{
			// Stored keywords are enabled on the freshly fetched material.
			_mainGraphicMaterial = _graphic.GetComponent<Renderer>().material;
			foreach (var materialProperty in _enabledMaterialProperties)
			{
				_mainGraphicMaterial.EnableKeyword(materialProperty);
			}
			return _mainGraphicMaterial;
		}

		return null;
	}

	// =================================================
	public void UpdateGraphic(string graphicResourceId)
	{
		// An unknown resource leaves the graphic unchanged and raises no event.
		if (!ResourceManager.instance.ResourceExists(graphicResourceId))
		{
			return;
		}

		_currentGraphic = graphicResourceId;

		// The old graphic is kept until the new one exists and children are moved, then destroyed.
		var oldGraphic = _graphic;

		// Destroy old material
		if (_mainGraphicMaterial != null)
		{
			UnityEngine.Object.Destroy(_mainGraphicMaterial);
			_mainGraphicMaterial = null;
		}

		// Spawned under the brick object at a local position of zero.
		_graphic = ResourceManager.instance.InstantiateByName(graphicResourceId, Vector3.zero, _gameObject);

		_hasGraphic = _graphic != null;
		if (_hasGraphic)
		{
			// Set layer and name
			_graphic.SetLayerRecursively(layer);
			_graphic.name = "Graphic";

			// Child objects move to the new graphic before the old one is destroyed, keeping their
			// local scale; null entries are skipped.
			foreach (var childGameObject in _childGameObjects)
			{
				if (childGameObject != null)
				{
					var chScale = childGameObject.transform.localScale;
					childGameObject.transform.SetParent(_graphic.transform);
					childGameObject.transform.localScale = chScale;
				}
			}

			var material = GetMainGraphicMaterial();
			foreach (var enabledMaterialProperty in _enabledMaterialProperties)
			{
				material.EnableKeyword(enabledMaterialProperty);
			}
		}

		if (oldGraphic != null)
		{
			UnityEngine.Object.Destroy(oldGraphic);
		}

		// Raised even when instantiation returned no graphic.
		_OnUpdateGraphic(graphicResourceId);
	}

	// =========================================================
	public void EnableMaterialKeyword(string materialProperty)
	{
		// Recorded once so that materials fetched later get the keyword as well.
		if (!_enabledMaterialProperties.Contains(materialProperty))
		{
			_enabledMaterialProperties.Add(materialProperty);
		}

		var material = GetMainGraphicMaterial();
		material.EnableKeyword(materialProperty);

		_OnEnableMaterialKeyword(materialProperty);
	}

	// ==========================================================
	// PHYSICS
	#region PHYSICS

	// =================================================
	public bool AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode)
	{
		// Unlike AddForce, there is no fallback to a parent rigidbody.
		if (_hasRigidBody)
		{
			_rigidBody.AddForceAtPosition(force, position, mode);
			return true;
		}
		return false;
	}

	#endregion

	#endregion

	// ============================================
	// MODIFIERS
	#region MODIFIERS

	// =================================================
	public bool HasModifier<T>()
	{
		// Returns on the first match, checking in application order.
		foreach (var modifier in _modifiers)
		{
			if (modifier is T)
			{
				return true;
			}
		}

		return false;
	}

	// =================================================
	public T GetModifier<T>() where T : AbstractBrickModifier
	{
		foreach (var modifier in _modifiers)
		{
			if (modifier is T)
			{
				return (T) modifier;
			}
		}

		return null;
	}

	// =================================================
	public List<T> GetModifiers<T>() where T : AbstractBrickModifier
	{
		var retVal = new List<T>();
		foreach (var modifier in _modifiers)
		{
			if (modifier is T)
			{
				retVal.Add((T) modifier);
			}
		}
		return retVal;
	}

	// =================================================
	public void RemoveModifier(AbstractBrickModifier modifier)
	{
		// The index is captured before removal so the event reports the position the modifier
		// held.
		if (_modifiers.Contains(modifier))
		{
			var modifierIndex = _modifiers.IndexOf(modifier);
			modifier.Cleanup();
			_modifiers.Remove(modifier);
			_OnModifierRemove(modifier, modifierIndex);
		}
	}

	// =================================================
	public void RemoveModifierAt(int index)
	{
		// Out-of-range indices are ignored without raising an event.
		if (index >= 0 && index < _modifiers.Count)
		{
			var modifier = _modifiers[index];
			modifier.Cleanup();
			_modifiers.Remove(modifier);
			_OnModifierRemove(modifier, index);
		}
	}

	// =================================================
	public void RemoveModifierAt<T>(int index)
	{
		// The index is 1-based among modifiers of type T: with [X, T1, Y, T2], index 2 removes T2
		// and index 0 removes nothing. The event receives this per-type index, not the list
		// position.
		var positionInList = 0;
		for (int i = 0; i < _modifiers.Count; ++i)
		{
			var modifier = _modifiers[i];
			if (modifier is T)
			{
				positionInList++;
				if (positionInList == index)
				{
					modifier.Cleanup();
					_modifiers.Remove(modifier);
					_OnModifierRemove(modifier, index);

					return;
				}
			}
		}
	}

	// =================================================
	public void RemoveModifiers<T>() where T : AbstractBrickModifier
	{
		// Works on a snapshot list so removal does not disturb iteration.
		var modifiers = this.GetModifiers<T>();
		foreach (var modifier in modifiers)
		{
			RemoveModifier(modifier);
		}
	}

	// =================================================
	public void ApplyModifier(AbstractBrickModifier modifier)
	{
		// Remove modifiers
		if (modifier.modifiersToRemove != null)
		{
			// Uses reflection to call the generic RemoveModifiers for each runtime Type; a type
			// that does not derive from AbstractBrickModifier breaks its constraint and
			// MakeGenericMethod throws.
			var method = typeof(Brick).GetMethod("RemoveModifiers");
			foreach (var modifierType in modifier.modifiersToRemove)
			{
				method.MakeGenericMethod(modifierType).Invoke(this, null);
			}
		}

		// Apply new modifier
		modifier.SetBrick(this);
		modifier.Apply();
		_modifiers.Add(modifier);
		_OnModifierApply(modifier);
	}

	#endregion

	// ==========================================
	// SETTERS
	#region SETTERS

	// =================================================
	public virtual void MakePhysical()
	{
		// Removing the controller also sets the shrink to 0.005.
		_RemoveMovementController();

		// Set before _UpdateRigidBody because the body type depends on physical.
		physical = true;
		// Only a brick that already tracked a rigidbody has it re-fetched and retyped.
		if (_hasRigidBody)
		{
			// Update rigidbody type
			_UpdateRigidBody();
			if (_hasRigidBody)
			{
				// Gravity is reset to 1 in case it was changed while the brick was held.
				_rigidBody.gravityScale = 1f;
			}
		}

		_OnMakePhysical();
		// placed fires after makePhysical.
		OnPlaced();
	}

	#endregion

	// ==========================================
	// ANIMATION
	#region ANIMATION

	// =================================================
	public void EnableAnimations(bool enable)
	{
		if (hasGameObject)
		{
			var animators = _gameObject.GetComponentsInChildren<Animator>();
			for (int i = 0; i < animators.Length; ++i)
			{
				// A speed of 0 freezes every Animator under the object, and 1 resumes normal
				// playback.
				animators[i].speed = enable ? 1 : 0;
			}
		}
	}

	#endregion

	// ===========================================
	// PHYSICS
	#region PHYSICS

	// =================================================
	public void RemoveRigidBodies()
	{
		// Remove existing rigid body
		UnityEngine.Object.Destroy(_rigidBody);
		// The flags are cleared so the physics helpers treat the brick as having no body.
		_rigidBody = null;
		_hasRigidBody = false;
	}

	// =================================================
	public void RestoreRigidBody()
	{
		if (hasGameObject)
		{
			_rigidBody = _gameObject.AddComponent<Rigidbody2D>();
			// The mass scales with the current scale: an initial mass of 2 at a scale of 1.5 gives
			// 3.
			_rigidBody.mass = _initialMass * scale;
			_hasRigidBody = true;
		}
	}

	#endregion

	// ==========================================
	// CHILD
	#region CHILD

	// =================================================
	// Child GameObject
	public GameObject GetChildObject(string name)
	{
		// Searched by name under the brick's game object.
		return _gameObject.FindChildByName(name);
	}

	#endregion

	// ==========================================
	// VIEW
	#region VIEW

	// =================================================
	public void BrickAddedToTower()
	{
		// Raised on request only; the brick itself never calls this.
		if (brickAddedToTower != null)
		{
			brickAddedToTower();
		}
	}

	// =================================================
	public void HideGraphic()
	{
		// Only deactivates the graphic; SetAsView reactivates it.
		if (_graphic != null)
		{
			_graphic.SetActive(false);
		}
	}

	// =================================================
	public void PrepareForView()
	{
		// Disable rigid bodies
		_rigidBody = null;
		// Only the references are cleared; the Rigidbody2D component itself stays on the object.
		_hasRigidBody = false;

		// Hide animation
		_graphic.SetActive(false);

		// Reset colliders
		_SetColliderSizeShrinkAmount(0f);

		// Remove current brick handlers
		if (brickMovementController != null)
		{
			// Unhooked before the controller is destroyed, as in Cleanup.
			brickMovementController.brickRotated -= _HandleBrickRotated;
			UnityEngine.Object.Destroy(brickMovementController);
			brickMovementController = null;
		}
		if (_brickCollisionHandler != null)
		{
			// Collision handler
			_brickCollisionHandler.collisionEnter -= _HandleCollisionEnter;
			_brickCollisionHandler.collisionExit -= _HandleCollisionExit;

			// The collision handler is destroyed too, so collision events stop for this brick.
			UnityEngine.Object.Destroy(_brickCollisionHandler);
			_brickCollisionHandler = null;
		}

		// Move gameobject back to original layer
		layer = _gameObject.layer;

		// Colliders become triggers so they produce no collision response; SetAsView turns them
		// back.
		foreach (var currentCollider in colliders)
		{
			currentCollider.isTrigger = true;
		}
	}

	// =================================================
	public void SetAsView()
	{
		// Reverses the graphic hiding and trigger switch of PrepareForView.
		_graphic.SetActive(true);

		foreach (var currentCollider in colliders)
		{
			currentCollider.isTrigger = false;
		}
	}

	#endregion

	// =================================================
	public bool IsTopBrick()
	{
		// Get collider bounds for step
		var currentColliders = new List<Collider2D>(_gameObject.GetComponentsInChildren<Collider2D>());

		// Scans each collider's top edge from left to right in 0.1 steps, casting 0.5-long rays
		// upward on the brick's layer; a collider 1 wide gets about 11 rays. Any hit on a collider
		// not belonging to this brick returns false.
		foreach (var currentCollider in currentColliders)
		{
			var startPos = currentCollider.bounds.min;
			startPos.y = currentCollider.bounds.max.y;

			var endX = currentCollider.bounds.max.x;

			while (startPos.x <= endX)
			{
				// The layer mask limits hits to the brick's own layer.
				var hits = Physics2D.RaycastAll(startPos, Vector3.up, 0.5f, 1 << _gameObject.layer);
				if (hits.Length > 0)
				{
					// Ignore parent colliders
					var foundTower = false;
					foreach (var hit in hits)
					{
						var hitCollider = hit.collider;
						if (!currentColliders.Contains(hitCollider))
						{
							foundTower = true;
						}
					}

					if (foundTower)
					{
						return false;
					}
				}

				startPos.x += _SCALE_THRESHOLD;
			}
		}

		return true;
	}

	// =================================================
	public void SendMessage(string message, SendMessageOptions sendMessageOptions)
	{
		if (hasGameObject)
		{
			// Forwards only when a game object exists.
			_gameObject.SendMessage(message, sendMessageOptions);
		}
	}

	// =================================================
	public void DampenRotation(float amount)
	{
		if (_hasRigidBody)
		{
			// The amount is a multiplier: 0.5 halves the spin and 0 stops it.
			_rigidBody.angularVelocity *= amount;
		}
	}

	// ==========================================
	// CHILD
	#region CHILD

	// =================================================
	public void SyncChildren(List<BrickChildStruct> children)
	{
		// Missing children are added first, then children whose names are not in the list are
		// removed; matching is by resourceName only.
		var toAddChildren = new List<BrickChildStruct>();
		foreach (var childToSync in children)
		{
			if (!ContainsChild(childToSync.resourceName))
			{
				toAddChildren.Add(childToSync);
			}
		}

		foreach (var child in toAddChildren)
		{
			AddChild(child);
		}

		var toRemoveChildren = new List<string>();
		// Names are collected before removal because RemoveChild changes _children, which would
		// break enumeration of the live Keys view.
		var alreadyGrabbedChildren = _children.Keys;
		foreach (var childName in alreadyGrabbedChildren)
		{
			var found = false;
			foreach (var child in children)
			{
				if (child.resourceName == childName)
				{
					found = true;
					break;
				}
			}
			if (!found)
			{
				toRemoveChildren.Add(childName);
			}
		}

		foreach (var childName in toRemoveChildren)
		{
			RemoveChild(childName);
		}
	}

	// =================================================
	public GameObject AddChild(BrickChildStruct brickChildStruct)
	{
		// Spawned under the current graphic so UpdateGraphic carries it along on rebuild.
		var gObject = ResourceManager.instance.InstantiateByName(brickChildStruct.resourceName, new Vector3(), _graphic);
		_childGameObjects.Add(gObject);

		// Instantiate by name
		gObject.transform.localPosition = new Vector3();
		if (brickChildStruct.matchRotation)
		{
			// Copies the brick's rotation rather than keeping the graphic's.
			gObject.transform.rotation = rotation;
		}
		gObject.SetLayerRecursively(layer);

		// Add for caching
		_children[brickChildStruct.resourceName] = gObject;
		_cachedBrickChildStructs.Add(brickChildStruct);

		// The current layer goes along so listeners can place their copy on the same layer.
		_OnAddChild(brickChildStruct, layer);

		return gObject;
	}

	// =================================================
	public void RemoveChild(string resourceName)
	{
		if (ContainsChild(resourceName))
		{
			// The child list and the dictionary are both cleared of this object before it is
			// destroyed.
			var childGameObject = _children[resourceName];
			if (_childGameObjects.Contains(childGameObject))
			{
				_childGameObjects.Remove(childGameObject);
			}

			UnityEngine.Object.Destroy(childGameObject);

			_children.Remove(resourceName);
			_cachedBrickChildStructs.RemoveAll(cached => cached.resourceName == resourceName);
		}

		// Raised even when no child with that name existed.
		_OnRemoveChild(resourceName);
	}

	// =================================================
	public bool ContainsChild(string resourceName)
	{
		return _children.ContainsKey(resourceName);
	}

	#endregion

	// ==========================================
	// DEATH
	#region DEATH

	// ===================================================
	// PUBLIC FUNC
	public void Die()
	{
		// Death also stops stabilisation, so stable drops to false and stays false.
		dead = true;
		BlockStabilize();
	}

	#endregion

	// =================================================
	// PUBLIC FUNC
	public void MoveUp(float yPosition, TweenCallback onMoveUpComplete, float time = -1.0f)
	{
		// Only y changes; x and z are taken at call time. A time of -1 means the duration is
		// derived: a distance of 4 gives sqrt(4)/5 = 0.4 s.
		Vector3 moveUpPosition = globalPosition;
		float distance = Mathf.Abs(yPosition - moveUpPosition.y);
		moveUpPosition.y = yPosition;

		if (time == -1.0f)
		{
			time = Mathf.Sqrt(distance) / 5f;
		}

		// The tween drives globalPosition with a bouncing ease and calls the callback at the end.
		_moveUpTweener = DOTween.To(() => globalPosition, x => globalPosition = x, moveUpPosition, time).SetEase(Ease.OutBounce).OnComplete(onMoveUpComplete);
	}

	// ==========================================
	// STABILIZE
	#region STABILIZE

	// =================================================
	public void AllowStabilize()
	{
		// Re-enables the timer in Update; stable rebuilds from zero because BlockStabilize cleared
		// the timer.
		_allowStabilize = true;
	}

	// =================================================
	public void BlockStabilize()
	{
		// Clears both the flag and the timer, so stability restarts from zero once allowed again.
		_allowStabilize = false;
		stable = false;
		_stableTimer = 0f;
	}

	#endregion

	// =================================================
	public void OnPlaced()
	{
		// Raised by MakePhysical, and callable directly.
		if (placed != null)
		{
			placed(this);
		}
	}

	// =================================================
	public override string ToString()
	{
		return "Brick (" + resourceId + ")";
	}

	// ===========================================================================
	// Private FUncs
	// =================================================
	private void _UpdateBounds(bool forced = false)
	{
		// Returns without recomputing when there is no object, when the cache was filled this
		// frame, or when collision is off; the old cached values are then served.
		if (!hasGameObject || _updatedBoundsThisFrame || !allowCollision)
		{
			return;
		}

		// Check if we should update, only update when brick is moving, expanding, or rotating
		if (forced || (globalPosition - _prevPos).magnitude > _MOVEMENT_THRESHOLD ||
			Mathf.Abs((_prevZRotation - zRotation)) > _ROTATTION_THRESHOLD ||
			Mathf.Abs((_prevScale - scale)) > _SCALE_THRESHOLD)
		{
			// The snapshot is taken before recomputing so the next threshold checks compare
			// against this state.
			_prevPos = globalPosition;
			_prevZRotation = zRotation;
			_prevScale = scale;

			// Start at the opposite extremes so the first collider's bounds replace them; null
			// colliders are skipped.
			var minX = Single.MaxValue;
			var minY = Single.MaxValue;
			var maxX = Single.MinValue;
			var maxY = Single.MinValue;

			var currentColliders = colliders;
			foreach (var currentCollider in currentColliders)
			{
				if (currentCollider != null)
				{
					var colliderBounds = currentCollider.bounds;
					var min = colliderBounds.min;
					var max = colliderBounds.max;

					minX = Mathf.Min(minX, min.x);
					minY = Mathf.Min(minY, min.y);
					maxX = Mathf.Max(maxX, max.x);
					maxY = Mathf.Max(maxY, max.y);
				}
			}

			_cachedTop = maxY;
			_cachedBottom = minY;
			// For example, bounds from x 0 to 1.7 with a shrink of 0.15 give a width of 2.0.
			_cachedWidth = (maxX - minX) + (_colliderSizeShrinkAmount * 2f);
			_cachedHeight = (maxY - minY) + (_colliderSizeShrinkAmount * 2f);
		}

		// Set even when nothing moved, so later queries this frame skip the threshold checks.
		_updatedBoundsThisFrame = true;
	}

	// =================================================
	private void _SetColliderSizeShrinkAmount(float amount)
	{
		// Kept locally for bounds and passed on to the controller when one exists.
		_colliderSizeShrinkAmount = amount;
		if (brickMovementController != null)
		{
			brickMovementController.SetColliderSizeShrinkAmount(amount);
		}
	}

	// =================================================
	private void _UpdateRigidBody()
	{
		if (!hasGameObject)
		{
			return;
		}

		// The body may sit on this object or on a parent, for example when bricks are merged.
		_rigidBody = _gameObject.FindComponentInParent<Rigidbody2D>(true);
		_hasRigidBody = _rigidBody != null;
		if (_hasRigidBody)
		{
			// Static when not physical, when solid or when paused; Dynamic only when physical and
			// neither solid nor paused.
			_rigidBody.bodyType = !physical || _solid || _paused ? RigidbodyType2D.Static : RigidbodyType2D.Dynamic;
		}
	}

	// =================================================
	private void _RemoveMovementController()
	{
		if (brickMovementController != null)
		{
			// A small non-zero shrink replaces the controller's 0.15 once the brick is physical.
			_SetColliderSizeShrinkAmount(0.005f);
			brickMovementController.brickRotated -= _HandleBrickRotated;
			// PreCleanup runs on the controller before the component is destroyed.
			brickMovementController.PreCleanup();
			UnityEngine.Object.Destroy(brickMovementController);
			brickMovementController = null;
		}
	}

	// ==========================================
	// GET FUNC
	#region GET FUNC

	#region COLLISION

	// =================================================
	private void _OnCollisionEnter(Collision2D obj)
	{
		// Each raiser checks for null because invoking an event with no subscribers would throw.
		if (collisionEnter != null)
		{
			collisionEnter(this, obj);
		}
	}

	// =================================================
	private void _OnCollisionExit()
	{
		if (collisionExit != null)
		{
			collisionExit(this);
		}
	}

	#endregion

	// =================================================
	private void _OnModifierApply(AbstractBrickModifier modifier)
	{
		if (modifierApply != null)
		{
			modifierApply(modifier);
		}
	}

	// =================================================
	private void _OnModifierRemove(AbstractBrickModifier modifier, int positionInList)
	{
		if (modifierRemove != null)
		{
			modifierRemove(modifier, positionInList);
		}
	}

	// =================================================
	private void _OnUpdateGraphic(string animationName)
	{
		if (updateGraphic != null)
		{
			updateGraphic(this, animationName);
		}
	}

	// =================================================
	private void _OnEnableMaterialKeyword(string materialKeyword)
	{
		if (enableMaterialKeyword != null)
		{
			enableMaterialKeyword(this, materialKeyword);
		}
	}

	private void _OnMakePhysical()
	{
		if (makePhysical != null)
		{
			makePhysical(this);
		}
	}

	private void _OnSolidChanged()
	{
		if (solidChanged != null)
		{
			// Passes the new value, read back through the property.
			solidChanged(this, solid);
		}
	}

	// =================================================
	private void _OnAddChild(BrickChildStruct brickChildStruct, int layer)
	{
		if (addChild != null)
		{
			// The layer travels with the struct so listeners can match the brick's layer.
			addChild(this, brickChildStruct, layer);
		}
	}

	// =================================================
	private void _OnRemoveChild(string resourceName)
	{
		if (removeChild != null)
		{
			removeChild(this, resourceName);
		}
	}

	// =================================================
	private void _OnBrickRotated()
	{
		if (brickRotated != null)
		{
			brickRotated();
		}
	}

	#endregion

	// ==========================================
	// SIGNAL HANDLERS
	#region SIGNAL HANDLERS

	// =================================================
	private void _HandleCollisionEnter(Collision2D obj)
	{
		// Collisions are dropped while paused, but exits pass through regardless.
		if (!paused)
		{
			_OnCollisionEnter(obj);
		}
	}

	// =================================================
	private void _HandleCollisionExit(Collision2D obj)
	{
		_OnCollisionExit();
	}

	// =================================================
	private void _HandleBrickRotated()
	{
		_OnBrickRotated();
	}

	#endregion

	// ==========================================
	// SETTERS
	#region SETTERS

	#region POSITIONING

	// =================================================
	protected override float _GetTop()
	{
		// Each getter refreshes the cache lazily, at most once per frame unless forced.
		_UpdateBounds();
		return _cachedTop;
	}

	// =================================================
	protected override float _GetBottom()
	{
		_UpdateBounds();
		return _cachedBottom;
	}

	// =================================================
	protected override float _GetWidth()
	{
		_UpdateBounds();
		return _cachedWidth;
	}

	// =================================================
	protected override float _GetHeight()
	{
		_UpdateBounds();
		return _cachedHeight;
	}

	#endregion

	// =================================================
	private void _SetSolid(bool value)
	{
		// The flag is set before _UpdateRigidBody so the new body type reflects it, and
		// solidChanged fires afterwards.
		_solid = value;
		_UpdateRigidBody();

		_OnSolidChanged();
	}

	// =================================================
	private void _SetPaused(bool value)
	{
		// Only stores the flag; the body type changes at the next _UpdateRigidBody call, such as
		// through solid or MakePhysical.
		_paused = value;
	}

	#region GAMEWORLD

	// =================================================
	protected override void _SetGameWorldTransform(Transform value)
	{
		base._SetGameWorldTransform(value);

		// Break up trigger
		if (_hasGameWorldTransform && brickMovementController != null)
		{
			// Splits the triggers when a transform arrives while a controller is still attached,
			// matching the setup in _Init.
			brickMovementController.SeperateTriggers();
		}
	}

	#endregion

	#region COLLISION

	// =================================================
	private void _SetPhysicsMaterial(PhysicsMaterial2D value)
	{
		foreach (var currentCollider in colliders)
		{
			// The same shared material is assigned to every collider.
			currentCollider.sharedMaterial = value;
		}
	}

	#endregion

	#endregion
}
