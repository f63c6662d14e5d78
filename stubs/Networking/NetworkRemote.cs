// Stand-in plumbing for UnityEngine.Networking: spawned objects, [SyncVar] values, commands and RPCs as bytes for a remote client.
// Not the real library: a client in another process (its messages carried by the game's tunnel) sees the server's objects through these messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Networking
{
	/// <summary>
	/// The layer's own messages on a transport link: the server spawns, updates and destroys its objects
	/// on each ready remote client (ready from its first player on) and calls RPCs there; a remote client
	/// sends commands to the server. The host's own client sees the server's objects directly.
	/// </summary>
	internal static class NetworkRemote
	{
		private const short _SPAWN = 9;
		private const short _SYNC_VARS = 10;
		private const short _COMMAND = 11;
		private const short _RPC = 12;
		private const short _SYNC_LIST = 13;

		/// <summary>Handles a layer message that came on a transport link; false for any other message.</summary>
		internal static bool Handle(NetworkConnection conn, short msgType, NetworkReader reader)
		{
			if (conn.isServerSide)
			{
				if (msgType != _COMMAND)
				{
					return false;
				}
				_Call(reader);
				return true;
			}
			switch (msgType)
			{
				case _SPAWN:
					ClientScene.SpawnRemote(conn, reader);
					return true;
				case _SYNC_VARS:
					NetworkIdentity identity;
					if (ClientScene.objects.TryGetValue(reader.ReadNetworkId(), out identity) && identity != null)
					{
						ReadSyncVars(identity, reader, true);
					}
					return true;
				case _RPC:
					_Call(reader);
					return true;
				case _SYNC_LIST:
					NetworkBehaviour behaviour = _ReadBehaviour(reader);
					if (behaviour != null)
					{
						behaviour.SyncLists()[(int)reader.ReadPackedUInt32()].ReadChange(reader);
					}
					return true;
				case MsgType.ObjectDestroy:
					ClientScene.DestroyRemote(reader.ReadNetworkId());
					return true;
				default:
					return false;
			}
		}

		/// <summary>Makes a remote connection ready: it gets every object spawned so far.</summary>
		internal static void Ready(NetworkConnection conn)
		{
			if (conn.localPeer != null || conn.isReady)
			{
				return;
			}
			conn.isReady = true;
			foreach (NetworkIdentity identity in ClientScene.objects.Values)
			{
				if (identity != null)
				{
					_SendSpawn(conn, identity);
				}
			}
		}

		/// <summary>Spawns the object on every ready remote client.</summary>
		internal static void Spawned(NetworkIdentity identity)
		{
			foreach (NetworkConnection conn in _ReadyConnections())
			{
				_SendSpawn(conn, identity);
			}
		}

		/// <summary>Sends the object's [SyncVar] values to every ready remote client.</summary>
		internal static void SyncVarsChanged(NetworkIdentity identity)
		{
			_SendToReady(_SYNC_VARS, writer =>
			{
				writer.Write(identity.netId);
				WriteSyncVars(identity, writer);
			});
		}

		/// <summary>Sends a change of the listIndex-th SyncList of behaviour (write adds it) to every ready remote client.</summary>
		internal static void SyncListChanged(NetworkBehaviour behaviour, int listIndex, Action<NetworkWriter> write)
		{
			_SendToReady(_SYNC_LIST, writer =>
			{
				_WriteBehaviour(writer, behaviour);
				writer.WritePackedUInt32((uint)listIndex);
				write(writer);
			});
		}

		internal static void Destroyed(NetworkInstanceId netId)
		{
			_SendToReady(MsgType.ObjectDestroy, writer => writer.Write(netId));
		}

		/// <summary>On a client of a server in another process, sends the command there; false when it is to run here.</summary>
		internal static bool SendCommand(NetworkBehaviour behaviour, string name, object[] args)
		{
			if (NetworkServer.active)
			{
				return false;
			}
			foreach (NetworkClient client in NetworkClient.allClients)
			{
				if (client.hostId >= 0 && client.isConnected)
				{
					client.connection.SendWriter(_CallWriter(_COMMAND, behaviour, name, args), 0);
					return true;
				}
			}
			return false;
		}

		/// <summary>On the server, sends the RPC to every ready remote client.</summary>
		internal static void SendRpc(NetworkBehaviour behaviour, string name, object[] args)
		{
			if (!NetworkServer.active)
			{
				return;
			}
			_SendToReady(_CallWriter(_RPC, behaviour, name, args));
		}

		internal static void WriteSyncVars(NetworkIdentity identity, NetworkWriter writer)
		{
			foreach (NetworkBehaviour behaviour in identity.GetComponents<NetworkBehaviour>())
			{
				foreach (FieldInfo field in behaviour.SyncVarFields())
				{
					WriteValue(writer, field.GetValue(behaviour), field.FieldType);
				}
				foreach (ISyncList list in behaviour.SyncLists())
				{
					list.WriteItems(writer);
				}
			}
		}

		/// <summary>Stores the values read; with hooks, a changed value's hook is told of it.</summary>
		internal static void ReadSyncVars(NetworkIdentity identity, NetworkReader reader, bool hooks)
		{
			foreach (NetworkBehaviour behaviour in identity.GetComponents<NetworkBehaviour>())
			{
				foreach (FieldInfo field in behaviour.SyncVarFields())
				{
					object value = ReadValue(reader, field.FieldType);
					if (!Equals(value, field.GetValue(behaviour)))
					{
						field.SetValue(behaviour, value);
						if (hooks)
						{
							behaviour.CallSyncVarHook(field, value);
						}
					}
				}
				foreach (ISyncList list in behaviour.SyncLists())
				{
					list.ReadItems(reader);
				}
				behaviour.TakeSyncVarSnapshot();
			}
		}

		/// <summary>bool, int, uint, ulong, float, string (null kept), and structs field by field (Vector3, BrickChildStruct...).</summary>
		internal static void WriteValue(NetworkWriter writer, object value, Type type)
		{
			if (type == typeof(bool)) writer.Write((bool)value);
			else if (type == typeof(int)) writer.Write((int)value);
			else if (type == typeof(uint)) writer.Write((uint)value);
			else if (type == typeof(ulong)) writer.Write((ulong)value);
			else if (type == typeof(float)) writer.Write((float)value);
			else if (type == typeof(string))
			{
				writer.Write(value != null);
				if (value != null)
				{
					writer.Write((string)value);
				}
			}
			else
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					WriteValue(writer, field.GetValue(value), field.FieldType);
				}
			}
		}

		internal static object ReadValue(NetworkReader reader, Type type)
		{
			if (type == typeof(bool)) return reader.ReadBoolean();
			if (type == typeof(int)) return reader.ReadInt32();
			if (type == typeof(uint)) return reader.ReadUInt32();
			if (type == typeof(ulong)) return reader.ReadUInt64();
			if (type == typeof(float)) return reader.ReadSingle();
			if (type == typeof(string)) return reader.ReadBoolean() ? reader.ReadString() : null;
			object value = Activator.CreateInstance(type);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				field.SetValue(value, ReadValue(reader, field.FieldType));
			}
			return value;
		}

		/// <summary>Spawn: net id, asset id, place, owned by the receiver, player controller id (-1: none), [SyncVar] values and SyncLists.</summary>
		private static void _SendSpawn(NetworkConnection conn, NetworkIdentity identity)
		{
			NetworkWriter writer = new NetworkWriter();
			writer.StartMessage(_SPAWN);
			writer.Write(identity.netId);
			identity.assetId.Write(writer);
			Transform transform = identity.transform;
			WriteValue(writer, transform.position, typeof(Vector3));
			WriteValue(writer, transform.rotation, typeof(Quaternion));
			WriteValue(writer, transform.localScale, typeof(Vector3));
			bool owned = identity.clientAuthorityOwner == conn;
			writer.Write(owned);
			writer.Write(owned ? identity.playerControllerId : (short)-1);
			WriteSyncVars(identity, writer);
			writer.FinishMessage();
			conn.SendWriter(writer, 0);
		}

		/// <summary>A call: net id, index of the behaviour on its object, method name, arguments.</summary>
		private static NetworkWriter _CallWriter(short msgType, NetworkBehaviour behaviour, string name, object[] args)
		{
			NetworkWriter writer = new NetworkWriter();
			writer.StartMessage(msgType);
			_WriteBehaviour(writer, behaviour);
			writer.Write(name);
			ParameterInfo[] parameters = NetworkBehaviour.FindMethod(behaviour.GetType(), name).GetParameters();
			for (int i = 0; i < parameters.Length; i++)
			{
				WriteValue(writer, args[i], parameters[i].ParameterType);
			}
			writer.FinishMessage();
			return writer;
		}

		/// <summary>A behaviour on the wire: its object's net id, its index on that object.</summary>
		private static void _WriteBehaviour(NetworkWriter writer, NetworkBehaviour behaviour)
		{
			writer.Write(behaviour.netId);
			writer.WritePackedUInt32((uint)Array.IndexOf(behaviour.GetComponents<NetworkBehaviour>(), behaviour));
		}

		/// <summary>The behaviour _WriteBehaviour wrote, or null when its object is not (or no longer) here.</summary>
		private static NetworkBehaviour _ReadBehaviour(NetworkReader reader)
		{
			NetworkIdentity identity;
			if (!ClientScene.objects.TryGetValue(reader.ReadNetworkId(), out identity) || identity == null)
			{
				return null;
			}
			return identity.GetComponents<NetworkBehaviour>()[reader.ReadPackedUInt32()];
		}

		/// <summary>Runs a command or RPC read from reader on the object it names.</summary>
		private static void _Call(NetworkReader reader)
		{
			NetworkBehaviour behaviour = _ReadBehaviour(reader);
			if (behaviour == null)
			{
				return;
			}
			MethodInfo method = NetworkBehaviour.FindMethod(behaviour.GetType(), reader.ReadString());
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = new object[parameters.Length];
			for (int i = 0; i < args.Length; i++)
			{
				args[i] = ReadValue(reader, parameters[i].ParameterType);
			}
			// A spawned object starts before its first Update, after the messages that came with its spawn,
			// but before its own first call: what the game does on the spawn comes before the object's RPCs.
			if (!behaviour._started)
			{
				Stubs.World.StartPending(behaviour.gameObject);
			}
			method.Invoke(behaviour, args);
		}

		private static void _SendToReady(short msgType, Action<NetworkWriter> write)
		{
			NetworkWriter writer = new NetworkWriter();
			writer.StartMessage(msgType);
			write(writer);
			writer.FinishMessage();
			_SendToReady(writer);
		}

		private static void _SendToReady(NetworkWriter writer)
		{
			foreach (NetworkConnection conn in _ReadyConnections())
			{
				conn.SendWriter(writer, 0);
			}
		}

		private static List<NetworkConnection> _ReadyConnections()
		{
			List<NetworkConnection> ready = new List<NetworkConnection>();
			if (NetworkServer.active)
			{
				foreach (NetworkConnection conn in NetworkServer.connections)
				{
					if (conn != null && conn.localPeer == null && conn.isReady && conn.isConnected)
					{
						ready.Add(conn);
					}
				}
			}
			return ready;
		}
	}
}
