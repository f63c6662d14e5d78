/*
 * Pairs a player, sent as a packed net id, with one string written after it.
 */
using UnityEngine;
using UnityEngine.Networking;

public class PlayerStringMessage : AbstractPlayerMessage
{
    public string value;

    public PlayerStringMessage() : base() {}
    public PlayerStringMessage( NetPlayer playerIn, string valueIn ) :  base( playerIn )
    {
        value = valueIn;
    }

    /// <summary>
    /// The base reads the player id first, matching the order of Serialize.
    /// </summary>
    public override void Deserialize( NetworkReader reader )
    {
        base.Deserialize( reader );

        value = reader.ReadString();
    }

    public override void Serialize( NetworkWriter writer )
    {
        base.Serialize( writer );

        writer.Write( value );
    }
}
