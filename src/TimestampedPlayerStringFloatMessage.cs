using UnityEngine.Networking;

/// <summary>
/// A player, a timestamp, a string and a float, written in that order.
/// </summary>
public class TimestampedPlayerStringFloatMessage : AbstractTimestampedPlayerMessage
{
    public string stringValue;
    public float floatValue;

    public override void Deserialize( NetworkReader reader )
    {
        base.Deserialize( reader );

        stringValue = reader.ReadString();
        floatValue = reader.ReadSingle();
    }

    public override void Serialize( NetworkWriter writer )
    {
        base.Serialize( writer );

        writer.Write( stringValue );
        writer.Write( floatValue );
    }
}
