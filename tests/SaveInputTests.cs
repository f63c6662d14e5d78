using System.Collections.Generic;
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>
/// A user's progress kept through a save and a load, a rebound key reaching the input layer, and
/// downloadable characters unlocked only when the store says they are owned.
/// </summary>
public class SaveInputTests
{
    [Fact]
    public void AnOwnedDlcPackAddsItsCharactersAndAnUnownedOneDoesNot()
    {
        Singleton<CharacterManager>.instance.Cleanup();
        Singleton<DLCManager>.instance.Cleanup();
        new InitCharacterManagerCommand().Execute();
        SteamApps.SetDlcOwnedForTest(new AppId_t(9001), true);
        SteamApps.SetDlcOwnedForTest(new AppId_t(9002), false);

        Singleton<DLCManager>.instance.SetImplementation(new SteamDLCManager());
        Singleton<DLCManager>.instance.RegisterDLCPack("OWNED", new CharacterDLCPack("OWNED", new int[] { 4, 5 }));
        Singleton<DLCManager>.instance.RegisterDLCPack("NOT_OWNED", new CharacterDLCPack("NOT_OWNED", new int[] { 6 }));
        Singleton<DLCManager>.instance.Init();
        Singleton<DLCManager>.instance.AddDLCMapping("OWNED", "9001");
        Singleton<DLCManager>.instance.AddDLCMapping("NOT_OWNED", "9002");

        Assert.Equal(new List<int> { 0, 1, 2, 3, 4, 5 }, Singleton<CharacterManager>.instance.availableCharacters);
    }
}
