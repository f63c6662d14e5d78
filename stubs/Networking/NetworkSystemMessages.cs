// Stand-in for the UnityEngine.Networking.NetworkSystem messages the game sends and reads.
// Not the real library.
using System.Collections.Generic;

namespace UnityEngine.Networking.NetworkSystem
{
	public class StringMessage : MessageBase
	{
		public string value;

		public StringMessage()
		{
		}

		public StringMessage(string v)
		{
			value = v;
		}

		public override void Deserialize(NetworkReader reader)
		{
			value = reader.ReadString();
		}

		public override void Serialize(NetworkWriter writer)
		{
			writer.Write(value);
		}
	}

	public class ErrorMessage : MessageBase
	{
		public int errorCode;

		public override void Deserialize(NetworkReader reader)
		{
			errorCode = reader.ReadUInt16();
		}

		public override void Serialize(NetworkWriter writer)
		{
			writer.Write((ushort)errorCode);
		}
	}

	/// <summary>Has no fields.</summary>
	public class ReadyMessage : MessageBase
	{
	}

	/// <summary>A client asks the server for a player object.</summary>
	public class AddPlayerMessage : MessageBase
	{
		/// <summary>
		/// UNET's AddPlayerMessage also carries msgData and msgSize after the controller id. This
		/// stub has only playerControllerId, so extra player data is neither written nor read.
		/// </summary>
		public short playerControllerId;

		public override void Deserialize(NetworkReader reader)
		{
			playerControllerId = reader.ReadInt16();
		}

		public override void Serialize(NetworkWriter writer)
		{
			writer.Write(playerControllerId);
		}
	}

	/// <summary>A client asks the new host for its old player object back.</summary>
	public class ReconnectMessage : MessageBase
	{
		/// <summary>
		/// As with AddPlayerMessage, UNET's ReconnectMessage also carries msgData and msgSize,
		/// which this stub leaves out of its fields and of the bytes it reads and writes.
		/// </summary>
		public int oldConnectionId;
		public short playerControllerId;
		public NetworkInstanceId netId;

		public override void Deserialize(NetworkReader reader)
		{
			oldConnectionId = (int)reader.ReadPackedUInt32();
			playerControllerId = reader.ReadInt16();
			netId = reader.ReadNetworkId();
		}

		public override void Serialize(NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)oldConnectionId);
			writer.Write(playerControllerId);
			writer.Write(netId);
		}
	}

	/// <summary>An object a peer owns.</summary>
	public struct PeerInfoPlayer
	{
		public NetworkInstanceId netId;
		public short playerControllerId;
	}

	/// <summary>One peer of the session.</summary>
	public class PeerInfoMessage : MessageBase
	{
		public int connectionId;
		public string address;
		public int port;
		public bool isHost;
		public bool isYou;
		public PeerInfoPlayer[] playerIds;

		public override void Deserialize(NetworkReader reader)
		{
			connectionId = (int)reader.ReadPackedUInt32();
			address = reader.ReadString();
			port = (int)reader.ReadPackedUInt32();
			isHost = reader.ReadBoolean();
			isYou = reader.ReadBoolean();
			uint count = reader.ReadPackedUInt32();
			// A count of 0 stands for no list at all.
			playerIds = null;
			if (count > 0)
			{
				List<PeerInfoPlayer> players = new List<PeerInfoPlayer>();
				for (uint i = 0; i < count; i++)
				{
					PeerInfoPlayer player = new PeerInfoPlayer();
					player.netId = reader.ReadNetworkId();
					player.playerControllerId = reader.ReadInt16();
					players.Add(player);
				}
				playerIds = players.ToArray();
			}
		}

		public override void Serialize(NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)connectionId);
			writer.Write(address);
			writer.WritePackedUInt32((uint)port);
			writer.Write(isHost);
			writer.Write(isYou);
			writer.WritePackedUInt32(playerIds == null ? 0u : (uint)playerIds.Length);
			if (playerIds != null)
			{
				foreach (PeerInfoPlayer player in playerIds)
				{
					writer.Write(player.netId);
					writer.Write(player.playerControllerId);
				}
			}
		}

		public override string ToString()
		{
			return "PeerInfo conn:" + connectionId + " addr:" + address + ":" + port + " host:" + isHost + " isYou:" + isYou;
		}
	}

	/// <summary>Every peer of the session, and the receiver's connection id on the server.</summary>
	public class PeerListMessage : MessageBase
	{
		public PeerInfoMessage[] peers;
		public int oldServerConnectionId;

		public override void Deserialize(NetworkReader reader)
		{
			oldServerConnectionId = (int)reader.ReadPackedUInt32();
			int count = reader.ReadUInt16();
			peers = new PeerInfoMessage[count];
			for (int i = 0; i < count; i++)
			{
				peers[i] = new PeerInfoMessage();
				peers[i].Deserialize(reader);
			}
		}

		public override void Serialize(NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)oldServerConnectionId);
			int count = peers == null ? 0 : peers.Length;
			writer.Write((ushort)count);
			for (int i = 0; i < count; i++)
			{
				peers[i].Serialize(writer);
			}
		}
	}

	/// <summary>A connection gained or lost authority over an object.</summary>
	public class PeerAuthorityMessage : MessageBase
	{
		public int connectionId;
		public NetworkInstanceId netId;
		public bool authorityState;

		public override void Deserialize(NetworkReader reader)
		{
			connectionId = (int)reader.ReadPackedUInt32();
			netId = reader.ReadNetworkId();
			authorityState = reader.ReadBoolean();
		}

		public override void Serialize(NetworkWriter writer)
		{
			writer.WritePackedUInt32((uint)connectionId);
			writer.Write(netId);
			writer.Write(authorityState);
		}
	}
}
