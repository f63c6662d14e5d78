/*
 * Pairs a player, sent as a packed net id, with a float timestamp. It derives from MessageBase
 * directly rather than from AbstractPlayerMessage. Because of that, it repeats the same player
 * resolution logic, and the timestamp is written immediately after the id.
 */
using UnityEngine;
using UnityEngine.Networking;

public abstract class AbstractTimestampedPlayerMessage : MessageBase
{
    /// <summary>
    /// Written as a 4-byte float after the player id. Its units are whatever the sender passes in.
    /// </summary>
    public float timestamp;

    public AbstractTimestampedPlayerMessage()
    {
    }

    public AbstractTimestampedPlayerMessage( NetPlayer playerIn, float timestampIn )
    {
        player = playerIn;
        timestamp = timestampIn;
    }

    public NetPlayer player
    {
        get { return NetPlayer.GetPlayerByNetId(playerNetId); }
        set { _SetPlayer(value); }
    }
    public uint playerNetId { get; private set; }

    /// <summary>
    /// Reads the id and then the timestamp, matching the order Serialize writes them. Swapping the
    /// two would misread both fields.
    /// </summary>
    public override void Deserialize( NetworkReader reader )
    {
        playerNetId = reader.ReadPackedUInt32();
        timestamp = reader.ReadSingle();
    }

    public override void Serialize( NetworkWriter writer )
    {
        writer.WritePackedUInt32( playerNetId );
        writer.Write( timestamp );
    }

    /// <summary>
    /// Takes value.netId.Value first. When that is 0, it asks NetPlayer.GetCachedNetIdByPlayerId
    /// using the player's id. A null player, or an id that is still 0, logs a warning and stores 0,
    /// so the receiver's player lookup gets id 0.
    /// </summary>
    private void _SetPlayer( NetPlayer value )
    {
        uint netId = 0;
        if( value != null )
        {
            netId = value.netId.Value;
            if( netId == 0 )
            {
                netId = NetPlayer.GetCachedNetIdByPlayerId( value.id );
            }
        }
        if( netId == 0 )
        {
            Debug.LogWarning( this.ToString() + ".playerNetId set to 0, which may cause issues on the receiving end." );
        }
        playerNetId = netId;
    }
}
