/*
 * Tracks the active rumble requests of each user and works out, for each user, the largest
 * big-motor and small-motor values among them. StartRumble records a request under a new id and
 * under its user, and StopRumble removes it from both. Each start, stop, stop-all or unpause
 * re-evaluates the affected users, and Update refreshes them about once a second while not paused.
 */
using System.Collections.Generic;
using UnityEngine;

public class RumbleManager : MonoBehaviourSingleton<RumbleManager>
{
	/// <summary>
	/// Pre-incremented, so ids start at 1 and 0 is left for the null-user result.
	/// </summary>
	int _rumbleId;
	float _time;
	
	Dictionary<IUser, List<RumbleStruct>> _rumblesPerUser;
	Dictionary<int, RumbleStruct> _rumblesById;
	
	bool _paused;
	
	//Setup
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		_rumblesById = new Dictionary<int, RumbleStruct>();
		
		_rumblesPerUser = new Dictionary<IUser, List<RumbleStruct>>();
	}
	
	public override void Cleanup()
	{
		StopAllRumble();
	}
	
	//Public API
	
	public void StopAllRumble()
	{
		_rumblesById.Clear();
		
		foreach (IUser user in _rumblesPerUser.Keys)
		{
			_rumblesPerUser[user].Clear();
			_UpdateRumble(user);
		}
	}
	
	public int StartRumble(IUser user, int bigMotor, int smallMotor)
	{
		if (user == null)
		{
			Debug.LogWarning("No user passed. Can't rumble...");
			return 0;
		}

		int id = ++_rumbleId;

		if (!_rumblesPerUser.ContainsKey(user))
		{
			_rumblesPerUser.Add(user, new List<RumbleStruct>());
		}
		
		RumbleStruct rumble = new RumbleStruct(user, bigMotor, smallMotor);
		
		_rumblesById.Add(id, rumble);
		_rumblesPerUser[user].Add(rumble);
		
		_UpdateRumble(user);
		
		return id;
	}
	
	public void StopRumble(int id)
	{
		if (_rumblesById.ContainsKey(id))
		{
			RumbleStruct rumble = _rumblesById[id];
			_rumblesById.Remove(id);
			if (_rumblesPerUser[rumble.user].Contains(rumble))
			{
				_rumblesPerUser[rumble.user].Remove(rumble);
			}
			
			_UpdateRumble(rumble.user);
		}
	}
	
	public void Pause()
	{
		_paused = true;
	}
	
	public void UnPause()
	{
		_paused = false;
		foreach (IUser user in _rumblesPerUser.Keys)
		{
			_UpdateRumble(user);
		}
	}
	
	//Internal
	
	void Update()
	{
		_time += Time.deltaTime;
		
		// While paused, _time keeps growing, so the refresh runs on the first frame after
		// unpausing.
		if (_time > 1f && !_paused)
		{
			_time = 0f;
			
			foreach (IUser user in _rumblesPerUser.Keys)
			{
				_UpdateRumble(user);
			}
		}
	}
	
	private void _UpdateRumble(IUser user)
	{
		int maxBigMotorVal = 0;
		int maxSmallMotorVal = 0;
		
		// For example, requests (200, 0) and (100, 50) give 200 and 50, and no requests give 0 and
		// 0.
		foreach (RumbleStruct rumble in _rumblesPerUser[user])
		{
			maxBigMotorVal = Mathf.Max(maxBigMotorVal, rumble.bigMotor);
			maxSmallMotorVal = Mathf.Max(maxSmallMotorVal, rumble.smallMotor);
		}

	}
	
	/// <summary>
	/// This is a class, so lookups in the user lists compare references, and two requests with
	/// equal values stay separate.
	/// </summary>
	private class RumbleStruct
	{
		public IUser user;
		public int bigMotor;
		public int smallMotor;
		
		public RumbleStruct(IUser userIn, int bigMotorIn, int smallMotorIn)
		{
			user = userIn;
			bigMotor = bigMotorIn;
			smallMotor = smallMotorIn;
		}
	}
}
