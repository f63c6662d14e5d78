/// <summary>
/// Lobby data keys and boolean values shared by lobby creation and search; values are compared as
/// exact strings.
/// </summary>
public class SteamMatchingFilters
{
    public const string APP_VERSION = "APP_VERSION";
    public const string ENVIRONMENT = "ENVIRONMENT";
    public const string WORLD = "WORLD";
    public const string TYPE = "TYPE";
    public const string MATCH_TYPE = "MATCH_TYPE";
    public const string ELO_SCORE = "ELO_SCORE";
    public const string IN_GAME = "IN_GAME";
    public const string PRIVATE = "PRIVATE";

    public const string VALUE_TRUE = "TRUE";
    public const string VALUE_FALSE = "FALSE";
}
