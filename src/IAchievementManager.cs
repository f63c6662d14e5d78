/// <summary>
/// Contract to initialise achievements, unlock one by name for a user, and clean up.
/// </summary>
public interface IAchievementManager : ICleanup
{
	void Init();
	void Unlock(IUser user, string achievementName);
}
