/*
 * Carries only the NetworkInstanceId of an object to be destroyed. It is written and read with the
 * NetworkWriter and NetworkReader network-id helpers.
 */
using UnityEngine;
using UnityEngine.Networking;

public class DestroyObjectMessage : MessageBase
{
    public NetworkInstanceId netId;

    public DestroyObjectMessage() : base()
    {
    }

    public DestroyObjectMessage(
        NetworkInstanceId netIdIn
        )
    {
        netId = netIdIn;
    }

    /// <summary>
    /// No base call here, unlike most messages in this set, so the id is the whole payload.
    /// </summary>
    public override void Deserialize( NetworkReader reader )
    {
        netId = reader.ReadNetworkId();
    }

    public override void Serialize( NetworkWriter writer )
    {
        writer.Write( netId );
    }
}
