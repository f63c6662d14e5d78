/*
 * Prepares the NetManager singleton for networked spawning. It sets the player prefab resource and
 * registers every brick prefab with BrickHelper's own spawn and unspawn handlers. It then
 * registers a fixed list of resource names: floors, tower pieces, wizards, balloons, orbs, ghosts,
 * mist and the line spell container. It ends by logging and reporting SUCCESS.
 */
using UnityEngine;
using UnityEngine.Networking;

public class InitNetCommand : AbstractCommand {
    public InitNetCommand() : base() {
    }

    public override void Execute() {
        NetManager manager = MonoBehaviourSingleton<NetManager>.instance;
        manager.playerResource = Names.Prefab.NET_PLAYER_OBJECT;

        // Bricks are taken from the Values of the GetBrickPrefabs dictionary, so every brick type
        // listed there gets custom spawn and unspawn delegates rather than going through
        // RegisterResource.
        foreach (BrickSpawnStruct spawnStruct in BrickHelper.GetBrickPrefabs().Values) {
            manager.RegisterPrefab(spawnStruct.prefab, BrickHelper.SpawnBrick, BrickHelper.UnSpawnBrick);
        }

        manager.RegisterResource(Names.Prefab.FLOOR_RACE);
        manager.RegisterResource(Names.Prefab.FLOOR_LWS);
        manager.RegisterResource(Names.Prefab.FLOOR_PUZZLE);
        manager.RegisterResource(Names.Prefab.FLOOR_PUZZLE_PRO);
        manager.RegisterResource(Names.Prefab.TOWER_PIECE_LEFT_01);
        manager.RegisterResource(Names.Prefab.TOWER_PIECE_LEFT_02);
        manager.RegisterResource(Names.Prefab.TOWER_PIECE_RIGHT_01);
        manager.RegisterResource(Names.Prefab.TOWER_PIECE_RIGHT_02);
        // Wizard names are built by appending the index to ResourceName.WIZARD_, for example index
        // 3 adds "3", and indices 0 through 13 give 14 names; another wizard needs another line
        // here.
        manager.RegisterResource(ResourceName.WIZARD_ + 0.ToString());
        manager.RegisterResource(ResourceName.WIZARD_ + 1.ToString());
        manager.RegisterResource(ResourceName.WIZARD_ + 2.ToString());
        manager.RegisterResource(ResourceName.WIZARD_ + 3.ToString());
        manager.RegisterResource(ResourceName.WIZARD_ + 4.ToString());
        manager.RegisterResource(ResourceName.WIZARD_ + 5.ToString());
        manager.RegisterResource(ResourceName.WIZARD_ + 6.ToString());
        manager.RegisterResource(ResourceName.WIZARD_ + 7.ToString());
        manager.RegisterResource(ResourceName.WIZARD_ + 8.ToString());
        manager.RegisterResource(ResourceName.WIZARD_ + 9.ToString());
        manager.RegisterResource(ResourceName.WIZARD_ + 10.ToString());
        manager.RegisterResource(ResourceName.WIZARD_ + 11.ToString());
        manager.RegisterResource(ResourceName.WIZARD_ + 12.ToString());
        manager.RegisterResource(ResourceName.WIZARD_ + 13.ToString());
        manager.RegisterResource(Names.Prefab.BALLOON_ORB);
        manager.RegisterResource(Names.Prefab.BALLOON);
        manager.RegisterResource(Names.Prefab.BALLOON_STRING);
        manager.RegisterResource(Names.Prefab.ORB);
        manager.RegisterResource(ResourceName.GHOST_1);
        manager.RegisterResource(ResourceName.GHOST_2);
        manager.RegisterResource(Names.Prefab.MIST);
        manager.RegisterResource(Names.Prefab.LINE_SPELL_CONTAINER);

        OnScreenLog.Add("Net command initialised");
        _CommandDone(SUCCESS);
    }
}
