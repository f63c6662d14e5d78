/// <summary>
/// A networked tower part (brick, floor): its position, rotation and scale are synced by the
/// syncers on the same object.
/// </summary>
public class NetworkTowerPart : NetworkWorldObject
{
	protected NetworkTransformSyncer _networkTransformSyncer;
	protected NetworkScaleSyncer _networkScaleSyncer;

	private void Awake()
	{
		_networkTransformSyncer = GetComponent<NetworkTransformSyncer>();
		_networkScaleSyncer = GetComponent<NetworkScaleSyncer>();
	}
}
