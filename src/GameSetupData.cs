/*
 * Plain container for the choices handed between states while a game is set up: the type, world
 * and mode models, the selections for each slot, the retry flag, the seed and the invite settings.
 */
#region

using System.Collections.Generic;

#endregion

public class GameSetupData
{
    #region Enums

    /// <summary>
    /// Which side of an invite this setup is on, or NONE.
    /// </summary>
    public enum InviteMode
    {
        NONE,
        INVITER,
        INVITEE
    }

    #endregion
    public GameTypeModel gameType;
    public WorldModel world;
    public GameModeModel gameMode;
    public List<GameModeModel> gameModes;
    public string selectedWorld;
    public string selectedType;
    public string[] inputs;
    public int[] wizardIds;
    public string[] brickPacks;
    public Dictionary<int, int> selectedWizardIds;
    public Dictionary<int, string> selectedBrickPacks;
    public bool retry;
    /// <summary>
    /// True by default; the other fields start at their type defaults.
    /// </summary>
    public bool showModeTitle = true;
    public GameTypeFlowModel gameTypeFlowModel;
    public AbstractGameTypeFlowController gameTypeFlow;
    public int randomSeed;

    public InviteMode inviteMode;
    public string[] inviteIds;
    public bool privateGame;
}
