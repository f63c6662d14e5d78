/*
 * Gives DLCManager its Steam implementation, registers six DLC packs by id, and only then calls
 * Init. Two packs map to character ids and four map to brick pack names.
 */
using UnityEngine;

public class InitDLCCommand : AbstractCommand
{
    public InitDLCCommand() : base(null, null)
    {
    }

    public override void Execute()
    {
        // The implementation is set before any pack is registered or Init runs.
        Singleton<DLCManager>.instance.SetImplementation(new SteamDLCManager());

        // TRICKYTOWERS PARTY PACK
        Singleton<DLCManager>.instance.RegisterDLCPack("TRICKYTOWERSPK01", new CharacterDLCPack("TRICKYTOWERSPK01", new int[] { 4, 5, 6, 7 }));
        // These ids continue the base characters 0 to 3 that InitCharacterManagerCommand adds.
        // Each DLC id is passed twice, as the registry key and as the pack's own id.
        Singleton<DLCManager>.instance.RegisterDLCPack("TRICKYTOWERSPK02", new CharacterDLCPack("TRICKYTOWERSPK02", new int[] { 8, 9, 10, 11, 12, 13 }));

        // TRICKYTOWERS BRICKS SET
        Singleton<DLCManager>.instance.RegisterDLCPack("TRICKYTOWERSBS01", new BrickPackDLCPack("TRICKYTOWERSBS01", new string[] { "_CANDY_PACK" }));
        // Each brick set maps one DLC id to a single brick pack name.
        Singleton<DLCManager>.instance.RegisterDLCPack("TRICKYTOWERSBS02", new BrickPackDLCPack("TRICKYTOWERSBS02", new string[] { "_HOLOGRAM_PACK" }));
        Singleton<DLCManager>.instance.RegisterDLCPack("TRICKYTOWERSBS03", new BrickPackDLCPack("TRICKYTOWERSBS03", new string[] { "_DIAMOND_PACK" }));
        Singleton<DLCManager>.instance.RegisterDLCPack("TRICKYTOWERSBS04", new BrickPackDLCPack("TRICKYTOWERSBS04", new string[] { "_GALAXY_PACK" }));

        // Init runs only after all six packs are registered.
        Singleton<DLCManager>.instance.Init();

        this._CommandDone(Info.SUCCESS, null);
    }
}
