/// <summary>
/// Syncs a player's string data model (see AbstractNetworkGameDataModelSyncer).
/// </summary>
public class NetworkGameDataModelStringSyncer : AbstractNetworkGameDataModelSyncer
{
	private DataModelString _model;

	/// <summary>
	/// Only a local player's model sends its changes. A remote player's model is written by
	/// _Receive instead and is never subscribed, so a received value is not sent back.
	/// </summary>
	public NetworkGameDataModelStringSyncer(NetPlayer player, string dataModelName, DataModelString model) : base(player, dataModelName, WBMsgType.DataModelString)
	{
		_model = model;
		// The result is discarded: the helper for this message type is requested once here, before
		// any change can reach _Send.
		_GetHelper<PlayerDataModelStringMessage>();
		if (_player.isLocalPlayer)
		{
			_model.valueChanged += _HandleValueChanged;
		}
	}

	public override void Cleanup()
	{
		// Removing a handler that was never added does nothing in C#, so this also runs for remote
		// players.
		_model.valueChanged -= _HandleValueChanged;
		base.Cleanup();
	}

	protected override void _Send()
	{
		_GetHelper<PlayerDataModelStringMessage>().Send(new PlayerDataModelStringMessage(_player, _type, _model.value));
	}

	protected override void _Receive(AbstractPlayerDataModelMessage msg)
	{
		// Setting the model may raise valueChanged, but only local players subscribe to it, so a
		// received string does not trigger a send.
		_model.value = ((PlayerDataModelStringMessage)msg).value;
	}

	private void _HandleValueChanged(string value, string previousValue)
	{
		// The whole current string is sent on every change; the previous value is ignored.
		_Send();
	}
}
