/*
 * Player message holding tower values, the winning players and a default-win flag. Winners are
 * stored as packed net ids, and the winningControllerIds property converts them to and from player
 * id strings through NetPlayer lookups. Deserialize checks each array count against the unread
 * bytes before allocating, so a corrupt count throws instead of creating a huge array.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class BaskStateDataMessage : AbstractPlayerMessage
{
    public float[] towerValues;
    public bool defaultWin;

    /// <summary>
    /// Null until the winningControllerIds setter or Deserialize assigns it. Serialize and the
    /// getter both iterate it, so one of those must run first.
    /// </summary>
    private uint[] _winningNetPlayerIds;

    public BaskStateDataMessage() : base()
    {
    }

    public BaskStateDataMessage( float[] towerValuesIn, string[] winningControllerIdsIn, bool defaultWinIn )
    {
        towerValues = towerValuesIn;
        winningControllerIds = winningControllerIdsIn;
        defaultWin = defaultWinIn;
    }

    public string[] winningControllerIds
    {
        get { return _GetWinningControllerIds(); }
        set { _SetWinningControllerIds(value); }
    }

    public override void Deserialize( NetworkReader reader )
    {
        base.Deserialize( reader );

        // A float takes 4 bytes, so the count is capped at remaining / 4. For example, with 10
        // bytes left, at most 2 floats are accepted.
        var towerValuesLength = _ReadArrayLength( reader, sizeof( float ) );
        towerValues = new float[towerValuesLength];
        for( var i = 0; i < towerValuesLength; ++i )
        {
            towerValues[i] = reader.ReadSingle();
        }

        // A packed uint takes at least one byte, so the cap here is just the number of unread
        // bytes.
        var winningNetPlayerIdsLength = _ReadArrayLength( reader, 1 );
        _winningNetPlayerIds = new uint[winningNetPlayerIdsLength];
        for( var i = 0; i < winningNetPlayerIdsLength; ++i )
        {
            _winningNetPlayerIds[i] = reader.ReadPackedUInt32();
        }

        defaultWin = reader.ReadBoolean();
    }

    public override void Serialize( NetworkWriter writer )
    {
        base.Serialize( writer );

        // Each array is prefixed with its length so the reader knows how many elements follow.
        // towerValues must be non-null here.
        writer.WritePackedUInt32( (uint)towerValues.Length );
        foreach( var towerValue in towerValues )
        {
            writer.Write( towerValue );
        }

        writer.WritePackedUInt32( (uint)_winningNetPlayerIds.Length );
        foreach( var winningNetPlayerId in _winningNetPlayerIds )
        {
            writer.WritePackedUInt32( winningNetPlayerId );
        }

        writer.Write( defaultWin );
    }

    /// <summary>
    /// Reads a packed count and throws IndexOutOfRangeException if that many minimum-size elements
    /// cannot fit in the unread bytes. For example, a count of 5 with 12 bytes left and size 4
    /// gives 12 / 4 = 3, which is less than 5, so it throws. remaining is clamped at 0, so a
    /// position past the end allows nothing.
    /// </summary>
    private static uint _ReadArrayLength( NetworkReader reader, int minElementSize )
    {
        var length = reader.ReadPackedUInt32();
        var remaining = System.Math.Max( 0, reader.Length - (int)reader.Position );
        if( length > (uint)remaining / (uint)minElementSize )
        {
            throw new System.IndexOutOfRangeException( "Array length " + length + " exceeds remaining message size " + remaining );
        }
        return length;
    }

    /// <summary>
    /// Builds a new array on each call. It maps every stored net id back to a player id string in
    /// stored order.
    /// </summary>
    private string[] _GetWinningControllerIds()
    {
        var winningPlayerIds = new List<string>();
        foreach( var winningNetPlayerId in _winningNetPlayerIds )
        {
            winningPlayerIds.Add( NetPlayer.GetPlayerIdByNetId( winningNetPlayerId ) );
        }
        return winningPlayerIds.ToArray();
    }

    /// <summary>
    /// Converts each player id to a net id in the same order. value must be non-null for the
    /// foreach.
    /// </summary>
    private void _SetWinningControllerIds( string[] value )
    {
        var winningPlayerIds = new List<uint>();
        foreach( var winningPlayerId in value )
        {
            winningPlayerIds.Add( NetPlayer.GetNetIdByPlayerId( winningPlayerId ) );
        }
        _winningNetPlayerIds = winningPlayerIds.ToArray();
    }
}
