/// <summary>
/// The running statistics of one user: the current match's facts, read by the analytics events,
/// and the lasting totals UserGameStats saves.
/// </summary>
public class GameStats
{
	// current match; levelType and levelWon raise on every set, so each level start and end reaches the analytics events
	public DataModelString levelType = new DataModelString(false);
	public DataModelString levelId = new DataModelString();
	public DataModelBool levelWon = new DataModelBool(false);
	public DataModelBool levelComplete = new DataModelBool();
	public DataModelBool gameQuit = new DataModelBool();
	public DataModelInt numPlayers = new DataModelInt();
	public DataModelInt brickCount = new DataModelInt();
	public DataModelInt health = new DataModelInt();
	public DataModelFloat timeLeft = new DataModelFloat();
	public DataModelInt numberOfRotates = new DataModelInt();
	public DataModelInt spellsPickedUp = new DataModelInt();
	public DataModelInt maxIvyBricksConnected = new DataModelInt();
	public DataModelBool roofUpsideDown = new DataModelBool();

	// online session
	public DataModelBool isHost = new DataModelBool();
	public DataModelInt eloScore = new DataModelInt();
	public DataModelInt eloScoreBracket = new DataModelInt();
	public DataModelInt eloScoreDelta = new DataModelInt();
	public DataModelBool sessionCreated = new DataModelBool();
	public DataModelBool sessionJoined = new DataModelBool();
	public DataModelBool sessionStarted = new DataModelBool();
	public DataModelBool sessionTimedOut = new DataModelBool();
	public DataModelBool sessionFull = new DataModelBool();
	public DataModelInt sessionJoinTryCount = new DataModelInt();

	// totals, saved through UserGameStats
	public DataModelList spellsUsed = new DataModelList();
	public DataModelInt bubblesStabilized = new DataModelInt();
	public DataModelInt bricksPlaced = new DataModelInt();
	public DataModelInt highestWaveNumber = new DataModelInt();
	public DataModelFloat fastestNormalRaceTime = new DataModelFloat();
}
