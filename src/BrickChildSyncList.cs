using UnityEngine;
using UnityEngine.Networking;


/**
 * Network sync-enabled list
 */
public class BrickChildSyncList : SyncListStruct<BrickChildStruct>
{
	
	/**
	 * Constructor
	 */
	public BrickChildSyncList()
	{
	}
	
	/**
	 * Write item to (network) buffer
	 */
	public override void SerializeItem(NetworkWriter writer, BrickChildStruct item)
	{
		// The write order must match the read order in DeserializeItem.
		writer.Write(item.resourceName);
		writer.Write(item.matchRotation);
	}
	
	/**
	 * Read item from (network) buffer
	 */
	public override BrickChildStruct DeserializeItem(NetworkReader reader)
	{
		return new BrickChildStruct
		{
			resourceName = reader.ReadString(),
			matchRotation = reader.ReadBoolean()
		};
	}
}
