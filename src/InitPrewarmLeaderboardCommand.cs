/*
 * Calls Init on every leaderboard held by the LeaderboardManager, then asks it for the current
 * user's own score. It therefore only reaches boards registered before it runs.
 */
using System.Collections.Generic;

public class InitPrewarmLeaderboardCommand : AbstractCommand {
    public InitPrewarmLeaderboardCommand() : base() {
    }

    public override void Execute() {
        List<Leaderboard> leaderboards = Singleton<LeaderboardManager>.instance.GetLeaderboards();
        IUser user = MonoBehaviourSingleton<UserManager>.instance.currentUser;
        foreach (Leaderboard leaderboard in leaderboards) {
            leaderboard.Init();
            leaderboard.GetOwnScore(user);
        }
        OnScreenLog.Add("prewarm leaderboard initialised");
        _CommandDone(SUCCESS);
    }
}
