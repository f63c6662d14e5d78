/*
 * Adds a 16-bit type code after the player id, so one message class can carry a player, a tag and
 * a value. Subclasses append their value after these fields.
 */
using UnityEngine;
using UnityEngine.Networking;

// For sending values to dataModels
public abstract class AbstractPlayerDataModelMessage : AbstractPlayerMessage
{
    public short type;

    public AbstractPlayerDataModelMessage()
    {
    }

    public AbstractPlayerDataModelMessage( NetPlayer playerIn, short typeIn ) : base( playerIn )
    {
        type = typeIn;
    }

    public override void Deserialize( NetworkReader reader )
    {
        base.Deserialize( reader );

        // Read after base.Deserialize because Serialize writes the player id before the type. Both
        // directions must keep the same order.
        type = reader.ReadInt16();
    }

    public override void Serialize( NetworkWriter writer )
    {
        base.Serialize( writer );

        writer.Write( type );
    }
}
