/// <summary>
/// Registers per-mode explanation entries with ExplanationManager under keys built as mode plus
/// difficulty, then adds one overview model per mode. The per-difficulty entries and the overviews
/// carry the same titles, texts, images, subtitles and icons in two shapes. An icon change must be
/// made in both places to keep them consistent.
/// </summary>
public class InitExplanationsCommand : AbstractCommand
{
    public InitExplanationsCommand() : base(null, null)
    {
    }

    public override void Execute()
    {
        var explanationManager = Singleton<ExplanationManager>.instance;

        // The icon names are held in locals because several entries and overviews reuse them.
        var ivyChallengeIcon = "EXPLANATION_ICON_IVY";
        var undoIcon = "EXPLANATION_ICON_UNDO";
        var magicDisabledIcon = "EXPLANATION_ICON_MAGIC_DISABLED";

        // EASY
        explanationManager.AddExplanation("MULTIPLAYER_RACE_EASY", new ExplanationStruct("EXPLANATION_TITLE_MULTIPLAYER_RACE", "EXPLANATION_MULTIPLAYER_RACE", "EXPLANATION_MODE_IMAGE_RACE", true, "EASY", null, null, magicDisabledIcon));
        // Only the EASY survival entry uses the _EASY image variant. NORMAL, PRO and the survival
        // overview use the plain one.
        explanationManager.AddExplanation("MULTIPLAYER_SURVIVAL_EASY", new ExplanationStruct("EXPLANATION_TITLE_MULTIPLAYER_SURVIVAL", "EXPLANATION_MULTIPLAYER_SURVIVAL", "EXPLANATION_MODE_IMAGE_SURVIVAL_EXPLANATIONS_EASY", true, "EASY", null, null, magicDisabledIcon));
        // The first icon slot holds undo on EASY, ivy on NORMAL and magic-disabled on PRO. The
        // puzzle second slot stays magic-disabled throughout.
        explanationManager.AddExplanation("MULTIPLAYER_PUZZLE_EASY", new ExplanationStruct("EXPLANATION_TITLE_MULTIPLAYER_PUZZLE", "EXPLANATION_MULTIPLAYER_PUZZLE", "EXPLANATION_MODE_IMAGE_PUZZLE", true, "EASY", null, undoIcon, magicDisabledIcon));

        // NORMAL
        explanationManager.AddExplanation("MULTIPLAYER_RACE_NORMAL", new ExplanationStruct("EXPLANATION_TITLE_MULTIPLAYER_RACE", "EXPLANATION_MULTIPLAYER_RACE", "EXPLANATION_MODE_IMAGE_RACE", true, "NORMAL", null, null, null));
        // NORMAL race and survival carry no icons at all.
        explanationManager.AddExplanation("MULTIPLAYER_SURVIVAL_NORMAL", new ExplanationStruct("EXPLANATION_TITLE_MULTIPLAYER_SURVIVAL", "EXPLANATION_MULTIPLAYER_SURVIVAL", "EXPLANATION_MODE_IMAGE_SURVIVAL_EXPLANATIONS", true, "NORMAL", null, null, null));
        explanationManager.AddExplanation("MULTIPLAYER_PUZZLE_NORMAL", new ExplanationStruct("EXPLANATION_TITLE_MULTIPLAYER_PUZZLE", "EXPLANATION_MULTIPLAYER_PUZZLE", "EXPLANATION_MODE_IMAGE_PUZZLE", true, "NORMAL", null, ivyChallengeIcon, magicDisabledIcon));

        // PRO
        explanationManager.AddExplanation("MULTIPLAYER_RACE_PRO", new ExplanationStruct("EXPLANATION_TITLE_MULTIPLAYER_RACE", "EXPLANATION_MULTIPLAYER_RACE", "EXPLANATION_MODE_IMAGE_RACE", true, "PRO", "EXPLANATION_MULTIPLAYER_RACE_PRO_SUBTITLE", null, null));
        // PRO entries supply a subtitle key where EASY and NORMAL pass null.
        explanationManager.AddExplanation("MULTIPLAYER_SURVIVAL_PRO", new ExplanationStruct("EXPLANATION_TITLE_MULTIPLAYER_SURVIVAL", "EXPLANATION_MULTIPLAYER_SURVIVAL", "EXPLANATION_MODE_IMAGE_SURVIVAL_EXPLANATIONS", true, "PRO", "EXPLANATION_MULTIPLAYER_SURVIVAL_PRO_SUBTITLE", null, magicDisabledIcon));
        explanationManager.AddExplanation("MULTIPLAYER_PUZZLE_PRO", new ExplanationStruct("EXPLANATION_TITLE_MULTIPLAYER_PUZZLE", "EXPLANATION_MULTIPLAYER_PUZZLE", "EXPLANATION_MODE_IMAGE_PUZZLE", true, "PRO", "EXPLANATION_MULTIPLAYER_PUZZLE_PRO_SUBTITLE", magicDisabledIcon, magicDisabledIcon));

        // SINGLE PLAYER
        explanationManager.AddExplanation("SINGLE_PLAYER_RACE_01", new ExplanationStruct("EXPLANATION_TITLE_SINGLE_PLAYER_RACE", "EXPLANATION_SINGLE_PLAYER_RACE", "EXPLANATION_MODE_IMAGE_RACE_SINGLE_PLAYER", false, string.Empty, string.Empty, null, null));
        // Single-player entries pass false, with string.Empty for difficulty and subtitle instead
        // of null. Their keys end in _01 rather than a difficulty.
        explanationManager.AddExplanation("SINGLE_PLAYER_SURVIVAL_01", new ExplanationStruct("EXPLANATION_TITLE_SINGLE_PLAYER_SURVIVAL", "EXPLANATION_SINGLE_PLAYER_SURVIVAL", "EXPLANATION_MODE_IMAGE_SURVIVAL_EXPLANATIONS", false, string.Empty, string.Empty, null, null));
        explanationManager.AddExplanation("SINGLE_PLAYER_PUZZLE_01", new ExplanationStruct("EXPLANATION_TITLE_SINGLE_PLAYER_PUZZLE", "EXPLANATION_SINGLE_PLAYER_PUZZLE", "EXPLANATION_MODE_IMAGE_PUZZLE", false, string.Empty, string.Empty, null, null));

        // OVERVIEW
        // MULTIPLAYER
        explanationManager.AddExplanationOverview(new ExplanationOverviewModel("EXPLANATION_TITLE_MULTIPLAYER_RACE", "EXPLANATION_MULTIPLAYER_RACE", "EXPLANATION_MODE_IMAGE_RACE", true, null, null, magicDisabledIcon, null, null, null, "EXPLANATION_MULTIPLAYER_RACE_PRO_SUBTITLE", null, null));
        // The nine arguments after the flag match, in threes, the subtitle and two icons of the
        // EASY, NORMAL and PRO entries above. For survival that gives (null, null, magic), (null,
        // null, null) and (PRO subtitle, null, magic).
        explanationManager.AddExplanationOverview(new ExplanationOverviewModel("EXPLANATION_TITLE_MULTIPLAYER_SURVIVAL", "EXPLANATION_MULTIPLAYER_SURVIVAL", "EXPLANATION_MODE_IMAGE_SURVIVAL_EXPLANATIONS", true, null, null, magicDisabledIcon, null, null, null, "EXPLANATION_MULTIPLAYER_SURVIVAL_PRO_SUBTITLE", null, magicDisabledIcon));
        // Puzzle's triples are (null, undo, magic), (null, ivy, magic) and (PRO subtitle, magic,
        // magic), matching its three entries.
        explanationManager.AddExplanationOverview(new ExplanationOverviewModel("EXPLANATION_TITLE_MULTIPLAYER_PUZZLE", "EXPLANATION_MULTIPLAYER_PUZZLE", "EXPLANATION_MODE_IMAGE_PUZZLE", true, null, undoIcon, magicDisabledIcon, null, ivyChallengeIcon, magicDisabledIcon, "EXPLANATION_MULTIPLAYER_PUZZLE_PRO_SUBTITLE", magicDisabledIcon, magicDisabledIcon));

        // SINGLE PLAYER
        explanationManager.AddExplanationOverview(new ExplanationOverviewModel("EXPLANATION_TITLE_SINGLE_PLAYER_RACE", "EXPLANATION_SINGLE_PLAYER_RACE", "EXPLANATION_MODE_IMAGE_RACE_SINGLE_PLAYER", false, string.Empty, null, null, string.Empty, null, null, string.Empty, null, null));
        // Single-player overviews repeat (string.Empty, null, null) three times, mirroring the
        // empty subtitle of their entries.
        explanationManager.AddExplanationOverview(new ExplanationOverviewModel("EXPLANATION_TITLE_SINGLE_PLAYER_SURVIVAL", "EXPLANATION_SINGLE_PLAYER_SURVIVAL", "EXPLANATION_MODE_IMAGE_SURVIVAL_EXPLANATIONS", false, string.Empty, null, null, string.Empty, null, null, string.Empty, null, null));
        explanationManager.AddExplanationOverview(new ExplanationOverviewModel("EXPLANATION_TITLE_SINGLE_PLAYER_PUZZLE", "EXPLANATION_SINGLE_PLAYER_PUZZLE", "EXPLANATION_MODE_IMAGE_PUZZLE", false, string.Empty, null, null, string.Empty, null, null, string.Empty, null, null));
        
        // Logged only after every entry and overview has been added.
        OnScreenLog.Add("explanations initialised");

        this._CommandDone(Info.SUCCESS, null);
    }
}
