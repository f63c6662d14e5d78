/// <summary>
/// Syncs a player's float data model (see AbstractNetworkGameDataModelSyncer). A change is sent
/// once the value moved at least threshold away from the last sent one; a negative threshold
/// sends every change.
/// </summary>
public class NetworkGameDataModelFloatSyncer : AbstractNetworkGameDataModelSyncer
{
	private DataModelFloat _model;
	private float _threshold;
	private float _lastSentValue;

	public NetworkGameDataModelFloatSyncer(NetPlayer player, string dataModelName, DataModelFloat model, float threshold) : base(player, dataModelName, WBMsgType.DataModelFloat)
	{
		_model = model;
		_threshold = threshold;
		_lastSentValue = model.value;
		_GetHelper<PlayerDataModelFloatMessage>();
		if (_player.isLocalPlayer)
		{
			_model.valueChanged += _HandleValueChanged;
		}
	}

	public override void Cleanup()
	{
		_model.valueChanged -= _HandleValueChanged;
		base.Cleanup();
	}

	protected override void _Send()
	{
		_lastSentValue = _model.value;
		_GetHelper<PlayerDataModelFloatMessage>().Send(new PlayerDataModelFloatMessage(_player, _type, _model.value));
	}

	protected override void _Receive(AbstractPlayerDataModelMessage msg)
	{
		_model.value = ((PlayerDataModelFloatMessage)msg).value;
	}

	private void _HandleValueChanged(float value, float previousValue)
	{
		if (_threshold < 0 || System.Math.Abs(value - _lastSentValue) >= _threshold)
		{
			_Send();
		}
	}
}
