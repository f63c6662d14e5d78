using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Syncs an object's position and rotation. The owner sends them with its own clock (time) several
/// times a second (message Transform, handled on the server by HandleTransform); a remote copy
/// replays them a little behind, with its clock at interpolateTime. Without horizontal or rotation
/// interpolation the copy jumps from one received value to the next on that axis.
/// </summary>
public class NetworkTransformSyncer : NetworkBehaviour
{
	private const float _SEND_INTERVAL = 0.05f;
	private const float _INTERPOLATION_DELAY = 0.1f;

	public bool interpolateHorizontal = true;
	public bool interpolateRotation = true;

	private List<TransformMessage> _samples = new List<TransformMessage>();
	private float _lastSendTime = float.MinValue;

	/// <summary>
	/// The owner's clock: seconds the object has run on its owner.
	/// </summary>
	public float time { get; private set; }

	/// <summary>
	/// On a remote copy, the owner's clock value the shown transform belongs to.
	/// </summary>
	public float interpolateTime { get; private set; }

	private void Update()
	{
		if (hasAuthority)
		{
			time += Time.deltaTime;
			if (time - _lastSendTime >= _SEND_INTERVAL)
			{
				ForceSend();
			}
		}
		else if (_samples.Count > 0)
		{
			interpolateTime += Time.deltaTime;
			_Apply();
		}
	}

	/// <summary>
	/// Sends the transform now.
	/// </summary>
	public void ForceSend()
	{
		if (!hasAuthority || netId.Value == 0 || !MonoBehaviourSingleton<NetManager>.instance.connected)
		{
			return;
		}
		_lastSendTime = time;
		TransformMessage msg = new TransformMessage();
		msg.netId = netId;
		msg.time = time;
		msg.x = transform.position.x;
		msg.y = transform.position.y;
		msg.rotation = transform.rotation.eulerAngles.z;
		MonoBehaviourSingleton<NetManager>.instance.networkClient.Send(WBMsgType.Transform, msg);
	}

	/// <summary>
	/// Hands a received transform to the object's remote copy.
	/// </summary>
	public static void HandleTransform(NetworkMessage netMsg)
	{
		TransformMessage msg = netMsg.ReadMessage<TransformMessage>();
		GameObject go = ClientScene.FindLocalObject(msg.netId);
		NetworkTransformSyncer syncer = go != null ? go.GetComponent<NetworkTransformSyncer>() : null;
		if (syncer != null && !syncer.hasAuthority)
		{
			syncer._AddSample(msg);
		}
	}

	private void _AddSample(TransformMessage msg)
	{
		if (_samples.Count == 0)
		{
			interpolateTime = msg.time - _INTERPOLATION_DELAY;
		}
		int index = _samples.Count;
		while (index > 0 && _samples[index - 1].time > msg.time)
		{
			index--;
		}
		_samples.Insert(index, msg);
		_Apply();
	}

	/// <summary>
	/// Shows the transform at interpolateTime, between the samples around it.
	/// </summary>
	private void _Apply()
	{
		// Samples before the one at or below interpolateTime are no longer needed.
		while (_samples.Count > 1 && _samples[1].time <= interpolateTime)
		{
			_samples.RemoveAt(0);
		}
		TransformMessage from = _samples[0];
		TransformMessage to = _samples.Count > 1 ? _samples[1] : from;
		float t = to.time > from.time ? Mathf.Clamp01((interpolateTime - from.time) / (to.time - from.time)) : 1f;
		if (interpolateTime < from.time)
		{
			t = 0f;
		}
		float x = interpolateHorizontal ? Mathf.Lerp(from.x, to.x, t) : (t >= 1f ? to.x : from.x);
		float y = Mathf.Lerp(from.y, to.y, t);
		float delta = ((to.rotation - from.rotation) % 360f + 540f) % 360f - 180f;
		float rotation = interpolateRotation ? from.rotation + delta * t : (t >= 1f ? to.rotation : from.rotation);
		transform.position = new Vector3(x, y, transform.position.z);
		transform.rotation = Quaternion.Euler(0f, 0f, rotation);
	}

	private class TransformMessage : MessageBase
	{
		public NetworkInstanceId netId;
		public float time;
		public float x;
		public float y;
		public float rotation;

		public override void Serialize(NetworkWriter writer)
		{
			writer.Write(netId);
			writer.Write(time);
			writer.Write(x);
			writer.Write(y);
			writer.Write(rotation);
		}

		public override void Deserialize(NetworkReader reader)
		{
			netId = reader.ReadNetworkId();
			time = reader.ReadSingle();
			x = reader.ReadSingle();
			y = reader.ReadSingle();
			rotation = reader.ReadSingle();
		}
	}
}
