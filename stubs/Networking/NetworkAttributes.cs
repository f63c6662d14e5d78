// Stand-in for the UnityEngine.Networking attributes [SyncVar], [Command], [ClientRpc].
// Not the real library: the game calls the marked methods itself (their first line hands a remote client's command or the server's
// RPC to NetworkRemote), and NetworkBehaviour calls a SyncVar's hook when its value changes.
using System;

namespace UnityEngine.Networking
{
	/// <summary>A field shared from the server to its clients; hook names the method told of a new value.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class SyncVarAttribute : Attribute
	{
		public string hook;
	}

	/// <summary>A method a client runs on the server.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class CommandAttribute : Attribute
	{
	}

	/// <summary>A method the server runs on its clients.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class ClientRpcAttribute : Attribute
	{
	}
}
