/*
 * Four concrete data-model messages, one per value kind: bool, float, int and string. Each appends
 * a single value after the player id and type code. The wire holds no marker of the value kind, so
 * the receiver must decode with the same class the sender used. For example, reading an int
 * message as a float would misread its bytes.
 */
using UnityEngine;
using UnityEngine.Networking;

public class PlayerDataModelBoolMessage : AbstractPlayerDataModelMessage
{
    public bool value;

    /// <summary>
    /// The parameterless constructor lets the receiver create an empty instance before Deserialize
    /// fills it.
    /// </summary>
    public PlayerDataModelBoolMessage() : base() {}
    public PlayerDataModelBoolMessage( NetPlayer playerIn, short typeIn, bool valueIn ) : base( playerIn, typeIn )
    {
        value = valueIn;
    }

    /// <summary>
    /// The base fields come first, in both directions, so the value is always the last field.
    /// </summary>
    public override void Deserialize( NetworkReader reader )
    {
        base.Deserialize( reader );

        value = reader.ReadBoolean();
    }

    public override void Serialize( NetworkWriter writer )
    {
        base.Serialize( writer );

        writer.Write( value );
    }
}

/// <summary>
/// Float variant: a 4-byte single follows the base fields.
/// </summary>
public class PlayerDataModelFloatMessage : AbstractPlayerDataModelMessage
{
    public float value;

    public PlayerDataModelFloatMessage() : base() {}
    public PlayerDataModelFloatMessage( NetPlayer playerIn, short typeIn, float valueIn ) : base( playerIn, typeIn )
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

/// <summary>
/// Int variant: a 4-byte signed int follows the base fields.
/// </summary>
public class PlayerDataModelIntMessage : AbstractPlayerDataModelMessage
{
    public int value;

    public PlayerDataModelIntMessage() : base() {}
    public PlayerDataModelIntMessage( NetPlayer playerIn, short typeIn, int valueIn ) : base( playerIn, typeIn )
    {
        value = valueIn;
    }

    public override void Deserialize( NetworkReader reader )
    {
        base.Deserialize( reader );

        value = reader.ReadInt32();
    }

    public override void Serialize( NetworkWriter writer )
    {
        base.Serialize( writer );

        writer.Write( value );
    }
}

/// <summary>
/// String variant: the value is written with the writer's string method after the base fields.
/// </summary>
public class PlayerDataModelStringMessage : AbstractPlayerDataModelMessage
{
    public string value;

    public PlayerDataModelStringMessage() : base() {}
    public PlayerDataModelStringMessage( NetPlayer playerIn, short typeIn, string valueIn ) : base( playerIn, typeIn )
    {
        value = valueIn;
    }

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
