// Stand-in state of the Steamworks service: everything the service would keep, held in the process.
// Not the real library.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	/// <summary>The service's memory: the one local user, queued answers, lobbies, leaderboards, stats, P2P packets.</summary>
	internal static class SteamState
	{
		internal static readonly CSteamID localUser = new CSteamID(76561197960265729UL);
		internal static readonly string personaName = Environment.UserName;

		internal static bool loggedOn;
		internal static ulong lastCall;
		internal static readonly List<Action> pending = new List<Action>();
		internal static readonly Dictionary<Type, List<object>> callbacks = new Dictionary<Type, List<object>>();
		internal static readonly Dictionary<ulong, object> waiting = new Dictionary<ulong, object>();

		internal static void Reset()
		{
			loggedOn = false;
			lastCall = 0;
			pending.Clear();
			callbacks.Clear();
			waiting.Clear();
			SteamMatchmaking.Reset();
			SteamUserStats.Reset();
			SteamNetworking.Reset();
			SteamApps.Reset();
		}
	}
}
