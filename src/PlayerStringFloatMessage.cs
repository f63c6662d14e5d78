/*
 * Pairs a player with a string and a float. These are written after the player id in that order,
 * string then float.
 */
using UnityEngine;
using UnityEngine.Networking;

public class PlayerStringFloatMessage : AbstractPlayerMessage
{
    public string stringValue;
    public float floatValue;

    public PlayerStringFloatMessage() : base() {}
    public PlayerStringFloatMessage( NetPlayer playerIn, string stringValueIn, float floatValueIn ) : base( playerIn )
    {
        stringValue = stringValueIn;
        floatValue = floatValueIn;
    }

    /// <summary>
    /// Reads the player id through the base, then the string, then the float, exactly mirroring
    /// Serialize.
    /// </summary>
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
