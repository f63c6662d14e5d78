/*
 * Builds one slot component for each of four scene objects and listens to the static NetPlayer
 * create and destroy events; each event rebuilds the player list from NetPlayer.players and raises
 * statusChange. A rebuild subscribes to status changes of newcomers, unsubscribes players who
 * left, and assigns slots in list order. Slots get the remembered ready and lock settings again,
 * and receive connection state, actions and updates forwarded from here. Cleanup has to be called
 * to detach these handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lobby's player slots (PlayerSlot1..4): each shows one NetPlayer in join order. A local
/// player gets the id of its input, its user, wizard and brick pack, and waits in the lobby; a
/// remote one gets an id starting with "RemotePlayer". statusChange is raised when players come,
/// go or change their ready status.
/// </summary>
public class OnlineLobbyComponent : ICleanup, IUpdatable
{
	private const int _MAX_PLAYERS = 4;
	private const string _REMOTE_PLAYER_PREFIX = "RemotePlayer";

	public event Action statusChange;
	public event Action back;

	/// <summary>
	/// Indexed by a local player's playerControllerId; the two dictionaries are keyed by that same
	/// index.
	/// </summary>
	private string[] _inputs;
	private Dictionary<int, int> _selectedWizardIds;
	private Dictionary<int, string> _selectedBrickPacks;
	private List<OnlinePlayerSlotComponent> _slots = new List<OnlinePlayerSlotComponent>();
	private List<NetPlayer> _players = new List<NetPlayer>();
	/// <summary>
	/// Kept so that slots reassigned during a rebuild get the current values again.
	/// </summary>
	private bool _allowReady;
	private bool _locked;

	public OnlineLobbyComponent(string[] inputs, Dictionary<int, int> selectedWizardIds, Dictionary<int, string> selectedBrickPacks, GameSetupData gameSetup)
	{
		_inputs = inputs;
		_selectedWizardIds = selectedWizardIds;
		_selectedBrickPacks = selectedBrickPacks;

		for (int i = 0; i < _MAX_PLAYERS; i++)
		{
			OnlinePlayerSlotComponent slot = new OnlinePlayerSlotComponent(GameObject.Find("PlayerSlot" + (i + 1)), gameSetup);
			slot.back += _HandleBack;
			_slots.Add(slot);
		}

		// These events are static, so the handlers stay registered until Cleanup removes them.
		NetPlayer.create += _HandlePlayerCreated;
		NetPlayer.destroy += _HandlePlayerDestroyed;
		// Fills the slots with the players that already exist.
		_UpdatePlayers();
	}

	/// <summary>
	/// True when there are players and every one still in the lobby is ready.
	/// </summary>
	public bool ready
	{
		get
		{
			bool anyPlayer = false;
			foreach (NetPlayer player in _players)
			{
				// A departing player neither blocks nor grants ready: one ready player plus one
				// destroying player gives true.
				if (!player.destroying)
				{
					anyPlayer = true;
					if (!player.ready)
					{
						return false;
					}
				}
			}
			return anyPlayer;
		}
	}

	public bool allowReady
	{
		set
		{
			_allowReady = value;
			foreach (OnlinePlayerSlotComponent slot in _slots)
			{
				slot.allowReady = value;
			}
		}
	}

	public bool locked
	{
		set
		{
			_locked = value;
			foreach (OnlinePlayerSlotComponent slot in _slots)
			{
				slot.locked = value;
			}
		}
	}

	public void Cleanup()
	{
		NetPlayer.create -= _HandlePlayerCreated;
		NetPlayer.destroy -= _HandlePlayerDestroyed;
		foreach (NetPlayer player in _players)
		{
			player.statusChange -= _OnStatusChange;
		}
		_players.Clear();
		foreach (OnlinePlayerSlotComponent slot in _slots)
		{
			slot.back -= _HandleBack;
			slot.Cleanup();
		}
		_slots.Clear();
	}

	public void SetConnected(bool connected)
	{
		foreach (OnlinePlayerSlotComponent slot in _slots)
		{
			slot.SetConnected(connected);
		}
	}

	public void HandleAction(string actionId, float value)
	{
		foreach (OnlinePlayerSlotComponent slot in _slots)
		{
			slot.HandleAction(actionId, value);
		}
	}

	public void Update()
	{
		foreach (OnlinePlayerSlotComponent slot in _slots)
		{
			slot.Update();
		}
	}

	/// <summary>
	/// Puts the players still in the lobby into the slots, in join order, and sets up newcomers.
	/// </summary>
	private void _UpdatePlayers()
	{
		List<NetPlayer> players = new List<NetPlayer>();
		foreach (NetPlayer player in NetPlayer.players)
		{
			// With five live players, the fifth gets no slot, no setup and no status subscription.
			if (player != null && !player.destroying && players.Count < _MAX_PLAYERS)
			{
				players.Add(player);
			}
		}

		foreach (NetPlayer player in _players)
		{
			if (!players.Contains(player))
			{
				player.statusChange -= _OnStatusChange;
			}
		}
		foreach (NetPlayer player in players)
		{
			// Setup runs when a player first enters the list, so a player who drops out and comes
			// back is set up again.
			if (!_players.Contains(player))
			{
				_SetupPlayer(player);
				player.statusChange += _OnStatusChange;
			}
		}
		_players = players;

		for (int i = 0; i < _slots.Count; i++)
		{
			_slots[i].player = i < _players.Count ? _players[i] : null;
			_slots[i].allowReady = _allowReady;
			_slots[i].locked = _locked;
		}
	}

	private void _SetupPlayer(NetPlayer player)
	{
		if (!player.isLocalPlayer)
		{
			// For example, netId 7 gives "RemotePlayer7".
			player.id = _REMOTE_PLAYER_PREFIX + player.netId.Value;
			return;
		}

		// A negative controller id falls back to input 0. Controller id 2 with only two inputs
		// returns here, leaving the player's id, user, wizard and pack unset.
		int index = player.playerControllerId >= 0 ? player.playerControllerId : 0;
		if (_inputs == null || index >= _inputs.Length)
		{
			return;
		}
		player.id = _inputs[index];
		player.user = MonoBehaviourSingleton<UserManager>.instance.GetUserByControllerId(_inputs[index]);
		if (_selectedWizardIds != null && _selectedWizardIds.ContainsKey(index))
		{
			player.wizardId = _selectedWizardIds[index];
		}
		if (_selectedBrickPacks != null && _selectedBrickPacks.ContainsKey(index))
		{
			player.brickPackId = _selectedBrickPacks[index];
		}
		// Only None becomes Waiting, so a status the player already has is kept.
		if (player.status == NetPlayer.ReadyStatus.None)
		{
			player.status = NetPlayer.ReadyStatus.Waiting;
		}
	}

	private void _OnStatusChange()
	{
		if (statusChange != null)
		{
			statusChange();
		}
	}

	/// <summary>
	/// Creation and destruction are handled alike, by a full rebuild followed by statusChange.
	/// </summary>
	private void _HandlePlayerCreated(NetPlayer player)
	{
		_UpdatePlayers();
		_OnStatusChange();
	}

	private void _HandlePlayerDestroyed(NetPlayer player)
	{
		_UpdatePlayers();
		_OnStatusChange();
	}

	private void _HandleBack()
	{
		if (back != null)
		{
			back();
		}
	}
}
