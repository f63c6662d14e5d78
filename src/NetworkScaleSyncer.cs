using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Syncs an object's scale: the owner sends it whenever it changes (message Scale, handled on the
/// server by HandleScale) and a remote copy takes it at once.
/// </summary>
public class NetworkScaleSyncer : NetworkBehaviour
{
	private Vector3 _sentScale;
	private bool _sent;

	private void Update()
	{
		if (hasAuthority && (!_sent || transform.localScale != _sentScale))
		{
			ForceSend();
		}
	}

	/// <summary>
	/// Sends the scale now.
	/// </summary>
	public void ForceSend()
	{
		if (!hasAuthority || netId.Value == 0 || !MonoBehaviourSingleton<NetManager>.instance.connected)
		{
			return;
		}
		_sent = true;
		_sentScale = transform.localScale;
		ScaleMessage msg = new ScaleMessage();
		msg.netId = netId;
		msg.scale = _sentScale;
		MonoBehaviourSingleton<NetManager>.instance.networkClient.Send(WBMsgType.Scale, msg);
	}

	/// <summary>
	/// Hands a received scale to the object's remote copy.
	/// </summary>
	public static void HandleScale(NetworkMessage netMsg)
	{
		ScaleMessage msg = netMsg.ReadMessage<ScaleMessage>();
		GameObject go = ClientScene.FindLocalObject(msg.netId);
		NetworkScaleSyncer syncer = go != null ? go.GetComponent<NetworkScaleSyncer>() : null;
		if (syncer != null && !syncer.hasAuthority)
		{
			syncer.transform.localScale = msg.scale;
		}
	}

	private class ScaleMessage : MessageBase
	{
		public NetworkInstanceId netId;
		public Vector3 scale;

		public override void Serialize(NetworkWriter writer)
		{
			writer.Write(netId);
			writer.Write(scale.x);
			writer.Write(scale.y);
			writer.Write(scale.z);
		}

		public override void Deserialize(NetworkReader reader)
		{
			netId = reader.ReadNetworkId();
			scale = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
		}
	}
}
