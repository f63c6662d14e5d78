/*
 * Reads the "PS" player stats save object and stores a new random GUID string only when the stored
 * one is null or empty, so an existing GUID is kept.
 */
using System;

public class InitPlayerGUIDCommand : AbstractCommand {
    public InitPlayerGUIDCommand() : base() {
    }

    public override void Execute() {
        PlayerStats playerStats = Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS");
        if (String.IsNullOrEmpty(playerStats.guid.value)) {
            playerStats.guid.value = Guid.NewGuid().ToString();
        }
        _CommandDone(SUCCESS);
    }
}
