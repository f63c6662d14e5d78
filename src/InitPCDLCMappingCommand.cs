/// <summary>
/// Registers nine DLC id pairs with the DLCManager singleton, with the key and value of each pair
/// being the same string, then reports SUCCESS.
/// </summary>
public class InitPCDLCMappingCommand : AbstractCommand {
    public InitPCDLCMappingCommand() : base() {
    }

    /// <summary>
    /// These are the same nine pairs, in the same order, as in InitPS4DLCMappingCommand.
    /// </summary>
    public override void Execute() {
        Singleton<DLCManager>.instance.AddDLCMapping("TRICKYTOWERSPK01", "TRICKYTOWERSPK01");
        Singleton<DLCManager>.instance.AddDLCMapping("TRICKYTOWERSPK02", "TRICKYTOWERSPK02");
        Singleton<DLCManager>.instance.AddDLCMapping("TRICKYTOWERSBS01", "TRICKYTOWERSBS01");
        Singleton<DLCManager>.instance.AddDLCMapping("TRICKYTOWERSBS02", "TRICKYTOWERSBS02");
        Singleton<DLCManager>.instance.AddDLCMapping("TRICKYTOWERSBS03", "TRICKYTOWERSBS03");
        Singleton<DLCManager>.instance.AddDLCMapping("TRICKYTOWERSBS04", "TRICKYTOWERSBS04");
        Singleton<DLCManager>.instance.AddDLCMapping("TRICKYTOWERSBS05", "TRICKYTOWERSBS05");
        Singleton<DLCManager>.instance.AddDLCMapping("TRICKYTOWERSBS06", "TRICKYTOWERSBS06");
        Singleton<DLCManager>.instance.AddDLCMapping("TRICKYTOWERSBS07", "TRICKYTOWERSBS07");
        _CommandDone(SUCCESS);
    }
}
