/*
 * Base for messages tied to one player. The player goes on the wire only as a packed net id. The
 * player property turns that id back into a NetPlayer through NetPlayer.GetPlayerByNetId whenever
 * it is read.
 */
using UnityEngine;
using UnityEngine.Networking;

public abstract class AbstractPlayerMessage : MessageBase
{
    public AbstractPlayerMessage()
    {
    }

    public AbstractPlayerMessage( NetPlayer playerIn )
    {
        player = playerIn;
    }

    public NetPlayer player
    {
        get { return NetPlayer.GetPlayerByNetId(playerNetId); }
        set { _SetPlayer(value); }
    }
    /// <summary>
    /// Set only through the player setter or Deserialize. A value of 0 means no player could be
    /// resolved.
    /// </summary>
    public uint playerNetId { get; private set; }

    public override void Deserialize( NetworkReader reader )
    {
        playerNetId = reader.ReadPackedUInt32();
    }

    public override void Serialize( NetworkWriter writer )
    {
        writer.WritePackedUInt32( playerNetId );
    }

    /// <summary>
    /// Uses the player's live net id. If that id is 0, it falls back to
    /// NetPlayer.GetCachedNetIdByPlayerId with the player's id. A null player, or one still at 0
    /// after the fallback, stores 0 and logs a warning.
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
