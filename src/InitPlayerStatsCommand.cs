/// <summary>
/// Registers a fresh PlayerStats under the key "PS", the key that InitPlayerGUIDCommand reads back.
/// </summary>
public class InitPlayerStatsCommand : AbstractCommand {
    public InitPlayerStatsCommand() : base() {
    }

    public override void Execute() {
        PlayerStats pd = new PlayerStats();
        Singleton<SaveDataManager>.instance.RegisterSaveObject("PS", pd);
        _CommandDone(SUCCESS);
    }
}
