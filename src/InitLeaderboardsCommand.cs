/*
 * Registers the game's Steam leaderboards with the LeaderboardManager singleton. Nine endless
 * boards are registered with a start value of 0 and tied to their mode's event trigger: survival
 * to LB_S, puzzle to LB_P and race to LB_R, each in an all-time, weekly and monthly variant. An
 * ELO board is added last with no trigger, and the command logs and reports SUCCESS.
 */
using UnityEngine;

public class InitLeaderboardsCommand : AbstractCommand {
    const int _LEADERBOARD_WRITE_LINE_COUNT = 1;
    const int _LINES_PER_LEADERBOARD = 20;
    /// <summary>
    /// Start value passed to the ELO board, in place of the 0 used by every endless board.
    /// </summary>
    const int _START_ELO_SCORE = 1000000;

    public InitLeaderboardsCommand() : base() {
    }

    public override void Execute() {
        LeaderboardManager lm = Singleton<LeaderboardManager>.instance;

        lm.RegisterLeaderboard(new SteamLeaderboard(
            Singleton<LeaderboardId>.instance.ENDLESS_SURVIVAL,
            0,
            true
        ), Names.EventTrigger.LB_S);
        lm.RegisterLeaderboard(new SteamLeaderboard(
            Singleton<LeaderboardId>.instance.ENDLESS_SURVIVAL_WEEKLY,
            0,
            true
        ), Names.EventTrigger.LB_S);
        lm.RegisterLeaderboard(new SteamLeaderboard(
            Singleton<LeaderboardId>.instance.ENDLESS_SURVIVAL_MONTHLY,
            0,
            true
        ), Names.EventTrigger.LB_S);


        lm.RegisterLeaderboard(new SteamLeaderboard(
             Singleton<LeaderboardId>.instance.ENDLESS_PUZZLE,
             0,
             true
        ), Names.EventTrigger.LB_P);

        lm.RegisterLeaderboard(new SteamLeaderboard(
            Singleton<LeaderboardId>.instance.ENDLESS_PUZZLE_WEEKLY,
            0,
            true
        ), Names.EventTrigger.LB_P);
        lm.RegisterLeaderboard(new SteamLeaderboard(
            Singleton<LeaderboardId>.instance.ENDLESS_PUZZLE_MONTHLY,
            0,
            true
        ), Names.EventTrigger.LB_P);


        lm.RegisterLeaderboard(new SteamLeaderboard(
             Singleton<LeaderboardId>.instance.ENDLESS_RACE,
             0,
             true
        ), Names.EventTrigger.LB_R);

        lm.RegisterLeaderboard(new SteamLeaderboard(
            Singleton<LeaderboardId>.instance.ENDLESS_RACE_WEEKLY,
            0,
            true
        ), Names.EventTrigger.LB_R);
        lm.RegisterLeaderboard(new SteamLeaderboard(
            Singleton<LeaderboardId>.instance.ENDLESS_RACE_MONTHLY,
            0,
            true
        ), Names.EventTrigger.LB_R);

        // Unlike the endless boards, this call passes a fourth argument, true, and uses the
        // overload without an event trigger.
        lm.RegisterLeaderboard(new SteamLeaderboard(
            Singleton<LeaderboardId>.instance.ELO_SCORE,
            _START_ELO_SCORE,
            true,
            true
        ));

        OnScreenLog.Add("Leaderboards initialised");

        // No registration can report failure here, so SUCCESS always follows the log line.
        _CommandDone(SUCCESS);
    }
}
