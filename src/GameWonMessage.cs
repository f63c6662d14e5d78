/*
 * Extends the tower-state message with match ranks. Ranks are held as two parallel arrays, one of
 * player net ids and one of ranks. The matchRanks property converts these to and from
 * MatchRankData lists. The rank arrays are appended after all of the base message's data, so
 * Deserialize and Serialize both call the base first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class GameWonMessage : BaskStateDataMessage
{
    /// <summary>
    /// Entry i of this array and entry i of _matchRanks describe the same player. The getter
    /// indexes both arrays using this array's length.
    /// </summary>
    private uint[] _matchRanksNetPlayerIds;
    /// <summary>
    /// Ranks are stored unsigned and cast back to int when read through matchRanks.
    /// </summary>
    private uint[] _matchRanks;

    public GameWonMessage() : base()
    {
    }

    public GameWonMessage(
        float[] towerValuesIn,
        string[] winningControllerIdsIn,
        List<MatchRankData> matchRanksIn,
        bool defaultWinIn
        ) : base( towerValuesIn, winningControllerIdsIn, defaultWinIn )
    {
        // Runs after the base constructor, so the winner ids are already set when the ranks are
        // converted.
        matchRanks = matchRanksIn;
    }

    public List<MatchRankData> matchRanks
    {
        get { return _GetMatchRanks(); }
        set { _SetMatchRanks(value); }
    }

    public override void Deserialize( NetworkReader reader )
    {
        base.Deserialize( reader );

        // Each array is length-checked on its own against the bytes still unread. Packed uints
        // take at least one byte each, hence the size of 1.
        var matchRankNetIdLength = _ReadArrayLength( reader, 1 );
        _matchRanksNetPlayerIds = new uint[matchRankNetIdLength];
        for( var i = 0; i < matchRankNetIdLength; ++i )
        {
            _matchRanksNetPlayerIds[i] = reader.ReadPackedUInt32();
        }

        var ranksLength = _ReadArrayLength( reader, 1 );
        _matchRanks = new uint[ranksLength];
        for( var i = 0; i < ranksLength; ++i )
        {
            _matchRanks[i] = reader.ReadPackedUInt32();
        }
    }

    public override void Serialize( NetworkWriter writer )
    {
        base.Serialize( writer );

        // Both arrays must be non-null by this point. They are set by the matchRanks setter or
        // Deserialize.
        writer.WritePackedUInt32( (uint)_matchRanksNetPlayerIds.Length );
        foreach( var matchRankNetId in _matchRanksNetPlayerIds )
        {
            writer.WritePackedUInt32( matchRankNetId );
        }

        writer.WritePackedUInt32( (uint)_matchRanks.Length );
        foreach( var matchRank in _matchRanks )
        {
            writer.WritePackedUInt32( matchRank );
        }
    }

    /// <summary>
    /// Same check as the base class's private helper. For example, a count of 20 with 8 bytes left
    /// throws IndexOutOfRangeException before any allocation.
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
    /// Builds a new list on each call. It pairs net id i with rank i and looks up the player id
    /// string for each net id.
    /// </summary>
    private List<MatchRankData> _GetMatchRanks()
    {
        var matchRanks = new List<MatchRankData>();
        for( var i = 0; i < _matchRanksNetPlayerIds.Length; ++i )
        {
            var netId = _matchRanksNetPlayerIds[i];
            matchRanks.Add( new MatchRankData(
                NetPlayer.GetPlayerIdByNetId( netId ),
                (int)_matchRanks[i]
                ) );
        }
        return matchRanks;
    }

    /// <summary>
    /// Players that NetPlayer.GetPlayerById cannot find are skipped in both arrays together, which
    /// keeps the arrays parallel. For example, three ranks with one unknown id produce two-entry
    /// arrays. value must be non-null.
    /// </summary>
    private void _SetMatchRanks( List<MatchRankData> value )
    {
        var matchRankNetIds = new List<uint>();
        var matchRanks = new List<uint>();
        foreach( var matchRank in value )
        {
            var player = NetPlayer.GetPlayerById( matchRank.id );
            if( player != null )
            {
                matchRankNetIds.Add( player.netId.Value );
                matchRanks.Add( (uint)matchRank.rank );
            }
        }
        _matchRanksNetPlayerIds = matchRankNetIds.ToArray();
        _matchRanks = matchRanks.ToArray();
    }
}
