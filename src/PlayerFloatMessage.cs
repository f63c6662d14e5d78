/*
 * Pairs a player, sent as a packed net id, with one float written after it.
 */
using UnityEngine;
using UnityEngine.Networking;

public class PlayerFloatMessage : AbstractPlayerMessage
{
    public float value;

    public PlayerFloatMessage() : base() {}
    public PlayerFloatMessage( NetPlayer playerIn, float valueIn ) :  base( playerIn )
    {
        value = valueIn;
    }

    /// <summary>
    /// The player id is read by the base first, matching the order of Serialize.
    /// </summary>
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
