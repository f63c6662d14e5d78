/// <summary>
/// Plays a completed level's medal animation in the level display; the last of a run also unlocks
/// the level after it and plays the medal audio.
/// </summary>
public class AnimateLevelCompleteEffect : AbstractEffect, IUserInjectable
{
	private LevelDisplay _levelDisplay;
	private WorldModel _world;
	private AbstractSinglePlayerGameModeModel _level;
	private bool _doUnlock;
	private bool _doShowMedal;
	private IUser _user;

	public AnimateLevelCompleteEffect(LevelDisplay levelDisplay, WorldModel world, AbstractSinglePlayerGameModeModel level, bool doUnlock, bool doShowMedal) : base(false)
	{
		_levelDisplay = levelDisplay;
		_world = world;
		_level = level;
		_doUnlock = doUnlock;
		_doShowMedal = doShowMedal;
	}

	public void SetUser(IUser user)
	{
		_user = user;
	}

	public override AbstractEffect Clone()
	{
		AnimateLevelCompleteEffect clone = new AnimateLevelCompleteEffect(_levelDisplay, _world, _level, _doUnlock, _doShowMedal);
		clone.SetUser(_user);
		return clone;
	}

	protected override void _Cleanup()
	{
		_levelDisplay.levelUnlockComplete -= _HandleLevelUnlockComplete;
	}

	protected override void _Start()
	{
		_levelDisplay.levelUnlockComplete += _HandleLevelUnlockComplete;
		_levelDisplay.ShowLevelComplete(_world, _level, _doShowMedal);
	}

	/// <summary>
	/// The next level opens only when its world is unlocked.
	/// </summary>
	private void _HandleLevelUnlockComplete()
	{
		_levelDisplay.levelUnlockComplete -= _HandleLevelUnlockComplete;

		if (_doUnlock)
		{
			AbstractSinglePlayerGameModeModel next = Singleton<GameTypeAndModeManager>.instance.GetNextGameModeModelById(_level.id) as AbstractSinglePlayerGameModeModel;
			if (next != null && next.parentWorld.unlocked && next.progressModel.state.value == SinglePlayerGameModeProgressState.LOCKED.ToString())
			{
				next.UnlockLevel();
			}
		}

		_CompleteAndFinish();
	}
}
