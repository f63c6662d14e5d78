/*
 * Wraps a single float for a message type that needs no player or other context. The value is
 * written after whatever the base MessageBase methods write.
 */
using UnityEngine.Networking;

public class FloatMessage : MessageBase
{
    public float value;

    public FloatMessage()
    {
    }

    public FloatMessage( float valueIn )
    {
        value = valueIn;
    }

    public override void Deserialize( NetworkReader reader )
    {
        base.Deserialize( reader );

        value = reader.ReadSingle();
    }

    public override void Serialize( NetworkWriter writer )
    {
        base.Serialize( writer );

        writer.Write( value );
    }
}
