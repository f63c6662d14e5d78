/*
 * Mirrors a local Brick across the network. On the copy with authority, brick events become Cmd_
 * calls, and the server relays them as Rpc_ calls so copies without authority repeat the change.
 * Changes that arrive before the brick exists, or happen before this copy may send, are cached in
 * the incoming and outgoing fields and replayed from _Init or OnStartAuthority. On remote copies,
 * placement and modifier changes carry the sender's syncer time and wait until the transform
 * syncer's interpolateTime reaches it, so they line up with the interpolated motion. Tower and
 * controller references come from the Set methods.
 */
using UnityEngine;
using UnityEngine.Networking;

using System;
using System.Collections.Generic;

/// <summary>
/// Unity adds a NetworkTransformSyncer alongside this component; Update and the event handlers read
/// its interpolateTime and time.
/// </summary>
[RequireComponent(typeof(NetworkTransformSyncer))]
public class NetworkBrick : NetworkTowerPart, ITowerInjectable, IGamePlayControllerInjectable, INetPlayerInjectable {
	/// <summary>
	/// Seconds a remote copy stays prepared as a view before Update calls SetAsView.
	/// </summary>
	private const float _VIEW_TIME = 0.1f;

	/// <summary>
	/// _worldObject is created as a Brick in _CreateWorldObject, so this cast holds once that has
	/// run.
	/// </summary>
	private Brick _brick {
		get { return (Brick)_worldObject; }
	}
	private Tower _tower;
	private AbstractGamePlayController _gamePlayController;

	[SerializeField]
	private BrickChildSyncList _children = new BrickChildSyncList();
	
	/// <summary>
	/// Incoming values were received by RPC while _brick was null and are applied in _Init or
	/// OnStartAuthority. Outgoing values were raised locally while this copy could not send, and
	/// OnStartAuthority sends them.
	/// </summary>
	private string _incomingCachedGraphicResourceId;
	private List<string> _incomingCachedMaterialKeywords = new List<string>();
	private string _outgoingCachedGraphicResourceId;
	private List<string> _outgoingCachedMaterialKeywords = new List<string>();

	private bool _physical;
	private Vector3 _physicalPos;
	/// <summary>
	/// A value of -1 means no Rpc_MakePhysical has arrived; Update only acts once this is above
	/// zero.
	/// </summary>
	private float _physicalTime = -1;

	/// <summary>
	/// Holds modifier objects applied locally before this copy could send. _cachedModifiers holds
	/// names received by RPC before the brick existed.
	/// </summary>
	private List<AbstractBrickModifier> _originCachedModifiers = new List<AbstractBrickModifier>();
	private List<string> _cachedModifiers = new List<string>();

	private List<AbstractTimedAction> _timedActions = new List<AbstractTimedAction>();

	/// <summary>
	/// Set by Remove when it cannot send yet; OnStartAuthority then finishes the removal.
	/// </summary>
	private bool _toRemove;

	private float _viewTime;

	/// <summary>
	/// Passed to the Brick in _CreateWorldObject, so SetNetPlayer must run before that for a
	/// player's pack to be used.
	/// </summary>
	private string _brickPack = "_DEFAULT_PACK";
	
	protected override void _Init() {
		base._Init();
		// Non-physical bricks move without horizontal or rotation interpolation until Update makes
		// them physical or Rpc_SetAutoRotate turns rotation back on.
		if (!_brick.physical) {
			_networkTransformSyncer.interpolateHorizontal = false;
			_networkTransformSyncer.interpolateRotation = false;
		}
		// if client view, prepare as view and set a view time, when time ends, set as view
		if (!hasAuthority) {
			_brick.PrepareForView();
			_viewTime = _VIEW_TIME;
		}
		if (_incomingCachedGraphicResourceId != null) {
			_brick.UpdateGraphic(_incomingCachedGraphicResourceId);
			_incomingCachedGraphicResourceId = null;
		}
		// Keywords are applied from a copy, and the list is cleared afterwards so they are not
		// applied again by OnStartAuthority.
		string[] materialKeywords = _incomingCachedMaterialKeywords.ToArray();
		foreach (string materialKeyword in materialKeywords) {
			_brick.EnableMaterialKeyword(materialKeyword);
		}
		_incomingCachedMaterialKeywords.Clear();
		// Names cached before the brick existed are applied at once, with no wait for their send
		// time, and this list is not cleared afterwards.
		if (_cachedModifiers.Count > 0) {
			foreach (string cachedModifier in _cachedModifiers) {
				AbstractBrickModifier modifier = _CreateModifier(cachedModifier);
				if (modifier != null) {
					_brick.ApplyModifier(modifier);
				}
			}
		}
		if (!hasAuthority) {
			if (_gamePlayController is RemoteGamePlayController) {
				((RemoteGamePlayController)_gamePlayController).SetSpawnedBrick(_brick);
			} else if (_gamePlayController is RemoteRoofController) {
				((RemoteRoofController)_gamePlayController).SetSpawnedBrick(_brick);
			}
		}
	}

	/// <summary>
	/// Returns null when the name does not resolve, names an abstract type, or names a type that is
	/// not both an AbstractBrickModifier and an INetworkBrickModifier. Activator needs a
	/// parameterless constructor on the resolved type.
	/// </summary>
	private static AbstractBrickModifier _CreateModifier(string modifierName) {
		Type type = Type.GetType(modifierName);
		if (type == null || type.IsAbstract
			|| !typeof(AbstractBrickModifier).IsAssignableFrom(type)
			|| !typeof(INetworkBrickModifier).IsAssignableFrom(type)) {
			return null;
		}
		return (AbstractBrickModifier)Activator.CreateInstance(type);
	}

	protected override void _CreateWorldObject() {
		_worldObject = new Brick(resourceName, _brickPack, null);
	}

	protected override void _RegisterEventHandlers() {
		_children.Callback = _HandleChildrenChanged;
		
		_brick.updateGraphic += _HandleBrickGraphicChanged;
		_brick.enableMaterialKeyword += _HandleEnableMaterialKeyword;
		_brick.modifierApply += _HandleModifierApplied;
		_brick.modifierRemove += _HandleModifierRemoved;
		_brick.addChild += _HandleAddChild;
		_brick.removeChild += _HandleRemoveChild;
		_brick.makePhysical += _HandleBrickMadePhysical;
	}

	/// <summary>
	/// Removes the brick from the tower while it still exists, then unhooks every handler added in
	/// _RegisterEventHandlers.
	/// </summary>
	public override void Cleanup() {
		if (_brick != null) {
			if (_tower != null) {
				_tower.RemoveTowerPart(_brick, true, true);
			}
			_brick.updateGraphic -= _HandleBrickGraphicChanged;
			_brick.enableMaterialKeyword -= _HandleEnableMaterialKeyword;
			_brick.modifierApply -= _HandleModifierApplied;
			_brick.modifierRemove -= _HandleModifierRemoved;
			_brick.addChild -= _HandleAddChild;
			_brick.removeChild -= _HandleRemoveChild;
			_brick.makePhysical -= _HandleBrickMadePhysical;
		}
		base.Cleanup();
	}

	/// <summary>
	/// With authority and a connection, the syncers push their final values before the object is
	/// hidden and the removal is commanded. Otherwise, removal is deferred to OnStartAuthority,
	/// which always sends countAsBrickLost as false, and forced only hides the object now.
	/// </summary>
	public void Remove(bool countAsBrickLost, bool forced = false) {
		// destroy if has authority
		if (hasAuthority && NetManager.instance.connected) {
			// force send sync vars to make sure all sync vars are final
			if (_networkTransformSyncer != null)
				_networkTransformSyncer.ForceSend();
			if (_networkScaleSyncer != null)
				_networkScaleSyncer.ForceSend();
			gameObject.SetActive(false);
			Cmd_Remove(countAsBrickLost);
		} else {
			// force destroy (no consequence)
			if (forced)
				gameObject.SetActive(false);
			// later when has authority
			_toRemove = true;
		}
	}

	public override void OnStartAuthority() {
		base.OnStartAuthority();
		// A pending removal skips all other replays.
		if (_toRemove) {
			_toRemove = false;
			Cmd_Remove(false);
			gameObject.SetActive(false);
			return;
		}
		if (_incomingCachedGraphicResourceId != null) {
			_brick.UpdateGraphic(_incomingCachedGraphicResourceId);
			_incomingCachedGraphicResourceId = null;
		}
		if (_outgoingCachedGraphicResourceId != null) {
			Cmd_UpdateGraphic(_outgoingCachedGraphicResourceId);
			_outgoingCachedGraphicResourceId = null;
		}
		string[] incomingCachedMaterialKeywords = _incomingCachedMaterialKeywords.ToArray();
		foreach (string materialKeyword in incomingCachedMaterialKeywords) {
			_brick.EnableMaterialKeyword(materialKeyword);
		}
		_incomingCachedMaterialKeywords.Clear();
		string[] outgoingCachedMaterialKeywords = _outgoingCachedMaterialKeywords.ToArray();
		foreach (string materialKeyword in outgoingCachedMaterialKeywords) {
			Cmd_EnableMaterialKeyword(materialKeyword);
		}
		_outgoingCachedMaterialKeywords.Clear();
		// Cached modifiers are sent with time 0, so remote copies run them at the first Update
		// where interpolateTime is at least 0.
		if (_originCachedModifiers.Count > 0) {
			while (_originCachedModifiers.Count > 0) {
				string modifierName = _originCachedModifiers[0].GetType().Name;
				Cmd_ApplyModifier(modifierName, 0);
				_originCachedModifiers.RemoveAt(0);
			}
		}
	}

	public void SetTower(Tower tower) {
		_tower = tower;
	}

	public void SetGamePlayController(AbstractGamePlayController gamePlayController) {
		_gamePlayController = gamePlayController;
	}

	public void SetNetPlayer(NetPlayer netPlayer) {
		_brickPack = netPlayer.brickPackId;
	}

	/// <summary>
	/// Only copies that are neither authoritative nor local follow the synced timeline here.
	/// </summary>
	private void Update() {
		// if not has authority, no local control
		if (!hasAuthority && !isLocalObject) {
			// only run timer on non authoritative version
			// if has view time, reduce view time, if less than zero, is not view anymore
			if (_viewTime > 0) {
				// With frames of about 0.016 seconds, the 0.1 second timer goes below zero on the
				// seventh frame, which triggers SetAsView.
				_viewTime -= Time.deltaTime;
				if (_viewTime < 0) {
					_viewTime = 0;
					_brick.SetAsView();
				}
			}
			// if not physical, check time, when time past, then become physical
			// set position, add to tower, enable interpolation
			if (!_physical && _physicalTime > 0 && _networkTransformSyncer.interpolateTime >= _physicalTime) {
				// This runs once. When playback reaches the sender's time, the brick snaps to the
				// reported position, joins the tower, regains interpolation, and the remote
				// controller is told it was placed.
				_physical = true;
				transform.position = _physicalPos;
				_tower.AddTowerPart(_brick);
				_networkTransformSyncer.interpolateHorizontal = true;
				_networkTransformSyncer.interpolateRotation = true;
				if (_gamePlayController is RemoteGamePlayController) {
					((RemoteGamePlayController)_gamePlayController).SetBrickPlaced(_brick);
				} else if (_gamePlayController is RemoteRoofController) {
					((RemoteRoofController)_gamePlayController).SetBrickPlaced(_brick);
				}
			}
			// check for a timed action, progress the time
			List<AbstractTimedAction> endTimes = new List<AbstractTimedAction>();
			// Due actions are collected first and run afterwards, so removing them from
			// _timedActions does not disturb this loop. Actions that are due together run in the
			// order they were received.
			for (int i = 0; i < _timedActions.Count; i++) {
				AbstractTimedAction action = _timedActions[i];
				if (_networkTransformSyncer.interpolateTime >= action.time) {
					endTimes.Add(action);
				}
			}
			// execute the actions
			for (int i = 0; i < endTimes.Count; i++) {
				AbstractTimedAction action = endTimes[i];
				action.Execute(_brick);
				_timedActions.Remove(action);
			}
		}
	}

	#region network
	// remotely remove the brick
	[Command]
	private void Cmd_Remove(bool countAsBrickLost) {
		// When SendCommand returns true the method stops here; otherwise this instance relays the
		// call to clients.
		if (SendCommand(nameof(Cmd_Remove), countAsBrickLost)) return;
		Rpc_Remove(countAsBrickLost);
	}
	[ClientRpc]
	private void Rpc_Remove(bool countAsBrickLost) {
		SendRpc(nameof(Rpc_Remove), countAsBrickLost);
		// remove from game controller (if not local client authoritative, means the gamecontroller is RemoteGameController)
		if (!hasAuthority) {
			if (_gamePlayController is RemoteGamePlayController) {
				((RemoteGamePlayController)_gamePlayController).SetBrickLost(_brick, countAsBrickLost);
			} else if (_gamePlayController is RemoteRoofController) {
				((RemoteRoofController)_gamePlayController).SetBrickLost(_brick, countAsBrickLost);
			}
		}
		// destroy on clients, and called to remove from tower in the `Cleanup` callback
		Destroy(gameObject);
	}

	// remotely set as a physical object
	[Command]
	private void Cmd_MakePhysical(float time, float xPos, float yPos) {
		if (SendCommand(nameof(Cmd_MakePhysical), time, xPos, yPos)) return;
		Rpc_MakePhysical(time, xPos, yPos);
	}
	[ClientRpc]
	private void Rpc_MakePhysical(float time, float xPos, float yPos) {
		SendRpc(nameof(Rpc_MakePhysical), time, xPos, yPos);
		// set the time when physical, and set the vector to set as physical object on movement
		if (!hasAuthority) {
			// The position and time are only stored here; Update applies them when interpolation
			// catches up.
			_physicalTime = time;
			_physicalPos = new Vector3(xPos, yPos, 0);
			_brick.OnPlaced();
		}
	}

	// remotely set the auto rotate
	[Command]
	private void Cmd_SetAutoRotate() {
		if (SendCommand(nameof(Cmd_SetAutoRotate))) return;
		Rpc_SetAutoRotate();
	}
	[ClientRpc]
	private void Rpc_SetAutoRotate() {
		SendRpc(nameof(Rpc_SetAutoRotate));
		if (!hasAuthority) {
			_networkTransformSyncer.interpolateRotation = true;
		}
	}

	// remotely update the graphic
	[Command]
	private void Cmd_UpdateGraphic(string value) {
		if (SendCommand(nameof(Cmd_UpdateGraphic), value)) return;
		Rpc_UpdateGraphic(value);
	}
	[ClientRpc]
	private void Rpc_UpdateGraphic(string value) {
		SendRpc(nameof(Rpc_UpdateGraphic), value);
		// update the graphic, or cache it for later update
		if (!hasAuthority) {
			// If the brick is not created yet, the id is held for _Init to apply.
			if (_brick != null) {
				_brick.UpdateGraphic(value);
			} else {
				_incomingCachedGraphicResourceId = value;
			}
		}
	}

	// remotely enable a material keyword
	[Command]
	private void Cmd_EnableMaterialKeyword(string value) {
		if (SendCommand(nameof(Cmd_EnableMaterialKeyword), value)) return;
		Rpc_EnableMaterialKeyword(value);
	}
	[ClientRpc]
	private void Rpc_EnableMaterialKeyword(string value) {
		SendRpc(nameof(Rpc_EnableMaterialKeyword), value);
		// enable if the brick is there, otherwise cache the result for later
		if (!hasAuthority) {
			if (_brick != null) {
				_brick.EnableMaterialKeyword(value);
			} else {
				_incomingCachedMaterialKeywords.Add(value);
			}
		}
	}

	// remotely apply a modifier
	[Command]
	private void Cmd_ApplyModifier(string modifierName, float time) {
		if (SendCommand(nameof(Cmd_ApplyModifier), modifierName, time)) return;
		Rpc_ApplyModifier(modifierName, time);
	}
	[ClientRpc]
	private void Rpc_ApplyModifier(string value, float time) {
		SendRpc(nameof(Rpc_ApplyModifier), value, time);
		// after an ACTUAL time has been reached, apply the modifier,
		// or if brick doesn't exist, cache the modifier for later to apply in `Init`
		if (!hasAuthority) {
			if (_brick != null) {
				// The modifier waits in _timedActions until interpolateTime reaches the sender's
				// time.
				_timedActions.Add(new AddModifierTimedAction(value, time));
			} else if (_cachedModifiers != null) {
				_cachedModifiers.Add(value);
			}
		}
	}

	// remotely remove a modifier at index
	[Command]
	private void Cmd_RemoveModifierAt(int index, float time) {
		if (SendCommand(nameof(Cmd_RemoveModifierAt), index, time)) return;
		Rpc_RemoveModifierAt(index, time);
	}
	[ClientRpc]
	private void Rpc_RemoveModifierAt(int index, float time) {
		SendRpc(nameof(Rpc_RemoveModifierAt), index, time);
		// after an ACTUAL time has been reached, remove the modifier at index,
		// or if brick doesn't exist, remove the cached modifier
		if (!hasAuthority) {
			if (_brick != null) {
				_timedActions.Add(new RemoveModifierTimedAction(index, time));
			} else if (_cachedModifiers != null && _cachedModifiers.Count > index) {
				_cachedModifiers.RemoveAt(index);
			}
		}
	}

	// remotely add child
	[Command]
	private void Cmd_AddChild(BrickChildStruct brickChildStruct, int layer) {
		if (SendCommand(nameof(Cmd_AddChild), brickChildStruct, layer)) return;
		// Adding to the synced list fires _HandleChildrenChanged on clients.
		_children.Add(brickChildStruct);
	}

	// remotely remove child
	[Command]
	private void Cmd_RemoveChild(string resourceName) {
		if (SendCommand(nameof(Cmd_RemoveChild), resourceName)) return;
		// Only the first child with a matching resource name is removed; the break leaves the
		// foreach before the changed list is enumerated further.
		foreach (BrickChildStruct child in _children) {
			if (child.resourceName == resourceName) {
				_children.Remove(child);
				break;
			}
		}
	}
	#endregion

	#region event
	/// <summary>
	/// These handlers follow one pattern: send when this copy has authority and is connected,
	/// otherwise cache or drop the change.
	/// </summary>
	private void _HandleBrickGraphicChanged(Brick brick, string graphicResourceId) {
		if (hasAuthority && NetManager.instance.connected) {
			Cmd_UpdateGraphic(graphicResourceId);
		} else {
			_outgoingCachedGraphicResourceId = graphicResourceId;
		}
	}

	private void _HandleEnableMaterialKeyword(Brick brick, string materialKeyword) {
		if (hasAuthority && NetManager.instance.connected) {
			Cmd_EnableMaterialKeyword(materialKeyword);
		} else {
			_outgoingCachedMaterialKeywords.Add(materialKeyword);
		}
	}

	private void _HandleBrickMadePhysical(Brick brick) {
		if (hasAuthority && NetManager.instance.connected) {
			// The x and y coordinates and the syncer time are sent; remote copies use 0 for z.
			Cmd_MakePhysical(_networkTransformSyncer.time, transform.position.x, transform.position.y);
		}
	}

	private void _HandleModifierApplied(AbstractBrickModifier modifier) {
		// Only network modifiers are sent by type name. Auto-rotate additionally turns rotation
		// interpolation back on for remote copies.
		if (modifier is INetworkBrickModifier) {
			string modifierName = modifier.GetType().Name;
			if (hasAuthority && NetManager.instance.connected) {
				Cmd_ApplyModifier(modifierName, _networkTransformSyncer.time);
			} else {
				_originCachedModifiers.Add(modifier);
			}
		}
		if (modifier is AutoRotateBrickModifier && hasAuthority && NetManager.instance.connected) {
			Cmd_SetAutoRotate();
		}
	}

	private void _HandleModifierRemoved(AbstractBrickModifier modifier, int index) {
		if (modifier is INetworkBrickModifier) {
			if (hasAuthority && NetManager.instance.connected) {
				// count only the INetworkBrickModifier entries before the index, since only those are synced over the network
				List<AbstractBrickModifier> modifierList = _brick.GetModifiers<AbstractBrickModifier>();
				int count = 0;
				for (int i = 0; i < index; i++) {
					if (modifierList[i] is INetworkBrickModifier) {
						count++;
					}
				}
				Cmd_RemoveModifierAt(count, _networkTransformSyncer.time);
			} else if (_originCachedModifiers.Contains(modifier)) {
				_originCachedModifiers.Remove(modifier);
			}
		}
	}

	private void _HandleAddChild(TowerPart towerPart, BrickChildStruct brickChildStruct, int layer) {
		if (hasAuthority && NetManager.instance.connected) {
			Cmd_AddChild(brickChildStruct, layer);
		}
	}

	private void _HandleRemoveChild(TowerPart towerPart, string resourceName) {
		if (hasAuthority && NetManager.instance.connected) {
			Cmd_RemoveChild(resourceName);
		}
	}

	/// <summary>
	/// Any list operation rebuilds the brick's full child list from the synced copy.
	/// </summary>
	private void _HandleChildrenChanged(SyncList<BrickChildStruct>.Operation op, int index) {
		if (!hasAuthority && NetManager.instance.connected) {
			_brick.SyncChildren(new List<BrickChildStruct>(_children));
		}
	}
	#endregion

	/// <summary>
	/// Pairs a change with the sender's syncer time; Update runs Execute once interpolateTime
	/// reaches that time.
	/// </summary>
	private abstract class AbstractTimedAction {
		public float time;

		public AbstractTimedAction(float timeIn) {
			time = timeIn;
		}

		public virtual void Execute(Brick brick) {}
	}

	private class AddModifierTimedAction : AbstractTimedAction {
		private string _modifierName;

		public AddModifierTimedAction(string modifierNameIn, float timeIn) : base(timeIn) {
			_modifierName = modifierNameIn;
		}

		public override void Execute(Brick brick) {
			AbstractBrickModifier modifier = _CreateModifier(_modifierName);
			if (modifier != null) {
				brick.ApplyModifier(modifier);
			}
		}
	}

	private class RemoveModifierTimedAction : AbstractTimedAction {
		private int _index;

		public RemoveModifierTimedAction(int indexIn, float timeIn) : base(timeIn) {
			_index = indexIn;
		}

		public override void Execute(Brick brick) {
			// The index counts only INetworkBrickModifier entries, which matches the count
			// computed in _HandleModifierRemoved.
			brick.RemoveModifierAt<INetworkBrickModifier>(_index);
		}
	}
}
