/// <summary>
/// Syncs a player's bool data model (see AbstractNetworkGameDataModelSyncer).
/// </summary>
public class NetworkGameDataModelBoolSyncer : AbstractNetworkGameDataModelSyncer
{
	private DataModelBool _model;

	/// <summary>
	/// Only a local player's model sends its changes. A remote player's model is written by
	/// _Receive instead and is never subscribed, so a received value is not sent back.
	/// </summary>
	public NetworkGameDataModelBoolSyncer(NetPlayer player, string dataModelName, DataModelBool model) : base(player, dataModelName, WBMsgType.DataModelBool)
	{
		_model = model;
		// The result is discarded: the helper for this message type is requested once here, before
		// any change can reach _Send.
		_GetHelper<PlayerDataModelBoolMessage>();
		if (_player.isLocalPlayer)
		{
			_model.valueChanged += _HandleValueChanged;
		}
	}

	public override void Cleanup()
	{
		// Removing a handler that was never added does nothing in C#, so this also runs safely for
		// remote players.
		_model.valueChanged -= _HandleValueChanged;
		base.Cleanup();
	}

	protected override void _Send()
	{
		_GetHelper<PlayerDataModelBoolMessage>().Send(new PlayerDataModelBoolMessage(_player, _type, _model.value));
	}

	protected override void _Receive(AbstractPlayerDataModelMessage msg)
	{
		// Setting the model may raise valueChanged, but only local players subscribe to it, so a
		// received value does not trigger a send.
		_model.value = ((PlayerDataModelBoolMessage)msg).value;
	}

	private void _HandleValueChanged(bool value, bool previousValue)
	{
		_Send();
	}
}
