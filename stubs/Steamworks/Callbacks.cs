// Stand-in for the Steamworks callback machinery (Callback<T>, CallResult<T>, SteamAPI).
// Not the real library: results are queued in the process, notices from other processes taken in, and all handed out on the next SteamAPI.RunCallbacks.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	/// <summary>Start, pump and stop of the service; answers queued by the calls go out on RunCallbacks.</summary>
	public static class SteamAPI
	{
		/// <summary>Signs the local user in.</summary>
		public static bool Init()
		{
			SteamState.SignIn();
			return true;
		}

		/// <summary>Takes in what other processes sent, then hands out every answer queued before this call, in order.</summary>
		public static void RunCallbacks()
		{
			SteamState.Receive();
			SteamNetworking.RequestSessions();
			List<Action> due = new List<Action>(SteamState.pending);
			SteamState.pending.Clear();
			foreach (Action dispatch in due)
			{
				dispatch();
			}
		}

		public static void Shutdown()
		{
			SteamState.SignOut();
		}
	}

	/// <summary>Receives every posted T until unregistered.</summary>
	public sealed class Callback<T>
	{
		private static List<object> _registered
		{
			get
			{
				List<object> list;
				if (!SteamState.callbacks.TryGetValue(typeof(T), out list))
				{
					list = new List<object>();
					SteamState.callbacks[typeof(T)] = list;
				}
				return list;
			}
		}

		private readonly Action<T> _handler;

		private Callback(Action<T> handler)
		{
			_handler = handler;
		}

		public static Callback<T> Create(Action<T> handler)
		{
			Callback<T> callback = new Callback<T>(handler);
			_registered.Add(callback);
			return callback;
		}

		public void Unregister()
		{
			_registered.Remove(this);
		}

		/// <summary>Queues value for every callback registered when it goes out.</summary>
		internal static void Post(T value)
		{
			SteamState.pending.Add(() =>
			{
				foreach (Callback<T> callback in _registered.ToArray())
				{
					// One unregistered by an earlier handler of this round gets nothing.
					if (_registered.Contains(callback))
					{
						callback._handler(value);
					}
				}
			});
		}
	}

	/// <summary>Receives the result of the one call it is Set to.</summary>
	public sealed class CallResult<T>
	{
		private readonly Action<T, bool> _handler;
		private ulong _call;

		private CallResult(Action<T, bool> handler)
		{
			_handler = handler;
		}

		public static CallResult<T> Create(Action<T, bool> handler)
		{
			return new CallResult<T>(handler);
		}

		/// <summary>Binds this to call; a later Set replaces the earlier call.</summary>
		public void Set(SteamAPICall_t call)
		{
			object earlier;
			if (_call != 0 && SteamState.waiting.TryGetValue(_call, out earlier) && earlier == this)
			{
				SteamState.waiting.Remove(_call);
			}
			_call = call.m_SteamAPICall;
			SteamState.waiting[_call] = this;
		}

		/// <summary>Makes a new call handle whose result goes out on the next pump.</summary>
		internal static SteamAPICall_t Post(T value)
		{
			ulong call = ++SteamState.lastCall;
			SteamState.pending.Add(() =>
			{
				object target;
				if (SteamState.waiting.TryGetValue(call, out target))
				{
					SteamState.waiting.Remove(call);
					((CallResult<T>)target)._handler(value, false);
				}
			});
			return new SteamAPICall_t(call);
		}
	}
}
