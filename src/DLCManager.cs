/*
 * Owned packs are matched by id: CheckDLC on the implementation lists owned ids, and each one
 * found among the registered unlocks is run. SetImplementation must come before Init,
 * AddDLCMapping or OpenStore, since those use the implementation directly.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Unlocks the registered downloadable packs the platform's store says are owned: at Init, when a
/// mapping is added after Init, and on returning from the store.
/// </summary>
public class DLCManager : Singleton<DLCManager>
{
	private IDLCManager _implementation;
	/// <summary>
	/// Store id to the pack's Unlock; registering again under the same id replaces the earlier
	/// pack.
	/// </summary>
	private Dictionary<string, Action> _unlocks = new Dictionary<string, Action>();
	private bool _initialized;

	public event Action returnFromStore;

	public void SetImplementation(IDLCManager implementation)
	{
		if (_implementation != null)
		{
			// The old implementation is unhooked so its later returns no longer unlock packs.
			_implementation.returnFromStore -= _HandleReturnFromStore;
			_implementation.Cleanup();
		}

		_implementation = implementation;
		_implementation.returnFromStore += _HandleReturnFromStore;
	}

	public void RegisterDLCPack(string id, CharacterDLCPack pack)
	{
		_unlocks[id] = pack.Unlock;
	}

	public void RegisterDLCPack(string id, BrickPackDLCPack pack)
	{
		_unlocks[id] = pack.Unlock;
	}

	public void AddDLCMapping(string name, object id)
	{
		_implementation.AddDLCMapping(name, id);
		if (_initialized)
		{
			_UnlockOwnedPacks();
		}
	}

	public void Init()
	{
		_implementation.Init();
		_initialized = true;
		_UnlockOwnedPacks();
	}

	public void OpenStore()
	{
		_implementation.OpenStore();
	}

	private void _UnlockOwnedPacks()
	{
		foreach (string id in _implementation.CheckDLC())
		{
			// Owned ids with no registered pack are skipped. Unlocking again is harmless, since
			// the managers add each id once.
			if (_unlocks.ContainsKey(id))
			{
				_unlocks[id]();
			}
		}
	}

	private void _HandleReturnFromStore()
	{
		_UnlockOwnedPacks();

		// Listeners run only after the owned packs are unlocked.
		if (returnFromStore != null)
		{
			returnFromStore();
		}
	}
}
