using UnityEngine;

/// <summary>
/// Key names for matchmaking attributes. The trailing comments give the value type each key is
/// expected to hold.
/// </summary>
public class SonyMatchingAttributes
{
    // in case any versioning or environment flavors are needed
    public const string APP_VERSION = "APP_VERSION"; // string
    public const string ENVIRONMENT = "ENVIRONMENT"; // string

    public const string IN_GAME = "IN_GAME"; // bool
    /// <summary>
    /// A 0 or 1 integer form of IN_GAME, for when a bool value is not usable.
    /// </summary>
    public const string IN_GAME_INT = "IN_GAME_INT"; // int as bool 0|1

    public const string ELO_SCORE = "ELO_SCORE"; // int

    public const string WORLD = "WORLD";
    public const string TYPE = "TYPE";
    public const string MATCH_TYPE = "MATCH_TYPE";


    public const string PASSWORD = "PASSWORD"; // string
}
