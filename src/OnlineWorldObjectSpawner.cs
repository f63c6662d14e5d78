/*
 * Routes spawn requests for world objects through networked players in an online match, while a
 * fixed set of short-lived resources is also created as local temporary objects. _Spawn asks the
 * target local NetPlayer to spawn a resource. That player's objectSpawn event comes back through
 * _HandleObjectSpawned into the base class's _Spawned. A spawned object carrying a
 * NetworkWorldObject is initialised at once if this client has authority. Otherwise it is parked
 * in a pending map until authorityStart fires or the world object is removed first. Players
 * subscribed to are kept in _netPlayers so Cleanup can detach them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OnlineWorldObjectSpawner : AbstractWorldObjectSpawner
{
    //-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-

    private List<NetPlayer>                                   _netPlayers;
    /// <summary>
    /// Separate spawner, used only for the resources listed in _instantLocalResources.
    /// </summary>
    private LocalWorldObjectSpawner                           _localWorldObjectSpawner;
    /// <summary>
    /// Network objects still without authority, each mapped to the world object it was bound to; an
    /// entry leaves when authority starts or when that world object is removed.
    /// </summary>
    private Dictionary<NetworkWorldObject, WorldObject>       _networkWorldObjectsWaitingForAuthority = new Dictionary<NetworkWorldObject, WorldObject>();
    /// <summary>
    /// Checked with a linear Contains on every spawn, so lookup cost grows with the list.
    /// </summary>
    private List<string>                                      _instantLocalResources;

    //-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-

#region Lifecycle

    public OnlineWorldObjectSpawner()
    {
        _instantLocalResources = new List<string>{ ResourceName.BRICK_I,           // 0        Bricks referenced in Tetris2DBehaviour.CheckInputMatchBlock()
                                                    ResourceName.BRICK_O,           // 1
                                                    ResourceName.BRICK_T,           // 2
                                                    ResourceName.BRICK_J,           // 3
                                                    ResourceName.BRICK_L,           // 4
                                                    ResourceName.BRICK_S,           // 5
                                                    ResourceName.BRICK_Z,           // 6
                                                    ResourceName.BRICK_MYSTERY_1,   // 7
                                                    ResourceName.BRICK_MYSTERY_2,   // 8
                                                    ResourceName.BRICK_MYSTERY_3,   // 9
                                                    ResourceName.ROOF_01,           // 10       Bricks referenced in PuzzleBehaviour.SendNextPuzzleBricks()
                                                    ResourceName.ROOF_02,           // 11
                                                    ResourceName.GHOST_1,           // 12       Bricks referenced in SurvivalChallengeBehaviour._SendNextBrick()
                                                    ResourceName.GHOST_2,           // 13
                                                    ResourceName.BALLOON,           // 14
                                                    ResourceName.BALLOON_ORB,       // 15
                                                    ResourceName.BALLOON_STRING,    // 16
                                                    ResourceName.LINE_SPELL_CONTAINER,  // 17
                                                    ResourceName.ORB
        };  

        // Players may not exist yet when the spawner is built; _netPlayers then stays null and the
        // first _Spawn call fills it.
        if (NetPlayer.players != null && NetPlayer.players.Count > 0)
        {
            _InitNetPlayers();
        }

        _localWorldObjectSpawner = new LocalWorldObjectSpawner();
    }

    public override void Cleanup()
    {
        if (_netPlayers != null)
        {
            foreach (var player in _netPlayers)
            {
                player.objectSpawn -= _HandleObjectSpawned;
            }
        }

        base.Cleanup();
    }

#endregion
    
#region Network Players

    /// <summary>
    /// Called only while _netPlayers is null, from the constructor or the first _Spawn, and
    /// subscribes every player known at that moment.
    /// </summary>
    private void _InitNetPlayers()
    {
        _netPlayers = new List<NetPlayer>();

        foreach (var player in NetPlayer.players)
        {
            _AddNetPlayer(player);
        }
    }

    /// <summary>
    /// The subscription and the list entry are made together so Cleanup can unsubscribe exactly the
    /// players added here.
    /// </summary>
    private void _AddNetPlayer(NetPlayer player)
    {
        player.objectSpawn += _HandleObjectSpawned;
        _netPlayers.Add(player);
    }

#endregion
    
#region Spawning

    /// <summary>
    /// For an instant-local resource, a local copy is created, tagged " [TEMP]" in its name and
    /// attached to the world object right away; the base spawn path still runs afterwards for every
    /// resource, these included.
    /// </summary>
    protected override void _SpawnGameObjectForWorldObject(WorldObject worldObject, string resourceName, string targetId, Vector3 position, int layer, int colliderLayer, Vector3 scale)
    {
        // instant spawn of some resources (brick explosions, etc) are kept a local, temporary object
        //
        if (_instantLocalResources.Contains(resourceName))
        {
            var localGo = _localWorldObjectSpawner.Spawn(resourceName, position, layer, colliderLayer, scale);
            localGo.name += " [TEMP]";
            worldObject.SetGameObject(localGo);
        }

        base._SpawnGameObjectForWorldObject(worldObject, resourceName, targetId, position, layer, colliderLayer, scale);
    }

    protected override void _Spawn(string resourceName, string targetId, Vector3 position, int layer, int colliderLayer, Vector3 scale)
    {
        if (_netPlayers == null)
        {
            _InitNetPlayers();
        }

        // If no local player matches targetId, an error is logged and nothing is spawned, so no
        // spawn callback will follow for this request.
        var netPlayer = NetPlayer.GetLocalPlayerById(targetId);

        if (netPlayer == null)
        {
            Debug.LogError("Failed attempt to spawn game object " + resourceName + " for target player " + targetId);
            return;
        }

        // Players that appear after construction are subscribed on first use; the Contains check
        // prevents a second subscription, which would deliver each spawn twice to _Spawned.
        if (_netPlayers.Contains(netPlayer) == false)
        {
            _AddNetPlayer(netPlayer);
        }

        // The spawned object is not returned here; it arrives later through objectSpawn and
        // _HandleObjectSpawned.
        netPlayer.SpawnResource(resourceName, position, layer, colliderLayer, scale);
    }

    /// <summary>
    /// A network object is marked local and bound to the world object, and Init runs now only with
    /// authority, else it waits for _HandleAuthorityStarted; objects without a NetworkWorldObject
    /// take the base path instead.
    /// </summary>
    protected override void _AddGameObjectToWorldObject(GameObject gameObject, WorldObject worldObject)
    {
        var networkWorldObject = gameObject.GetComponent<NetworkWorldObject>();

        if (networkWorldObject != null)
        {
            networkWorldObject.isLocalObject = true;
            networkWorldObject.SetWorldObject(worldObject);

            if (networkWorldObject.hasAuthority)
            {
                networkWorldObject.Init();
            }
            else
            {
                // keep track of the world object until we know whether it belongs to us (and we have authority) or someone else
                //
                _networkWorldObjectsWaitingForAuthority[networkWorldObject] = worldObject;

                // we need to make sure to cleanup if the world object was removed before we get authority!
                //
                worldObject.remove += _HandleWorldObjectRemoved;
                networkWorldObject.authorityStart += _HandleAuthorityStarted;
            }
        }
        else
        {
            base._AddGameObjectToWorldObject(gameObject, worldObject);
        }
    }

    /// <summary>
    /// Handles a spawned object that no world object is waiting for. It is discarded only when the
    /// target is the local player: a NetworkBrick through its own Remove, anything else by
    /// deactivating and then destroying it. Objects for other players are left alone.
    /// </summary>
    protected override void _HandleNoWorldObjectForGameObject(GameObject gameObject, string targetId)
    {
        var player = NetPlayer.GetPlayerById(targetId);

        if (player != null && player.isLocalPlayer)
        {
            var networkBrick = gameObject.GetComponent<NetworkBrick>();
            if (networkBrick != null)
            {
                networkBrick.Remove(false, true);      // do not remove from world in OnlineTowerModel (would be flagged for removal separately, likely checked in same frame by TowerBrickManager.TowerPartRemoveChecker)
            }
            else
            {
                gameObject.SetActive(false);
                GameObject.Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Forwards a player's spawn event to the base class with that player's id as target, closing
    /// the loop started in _Spawn.
    /// </summary>
    private void _HandleObjectSpawned(NetPlayer netPlayer, GameObject go, string resourceName)
    {
        _Spawned(resourceName, go, netPlayer.id);
    }

    /// <summary>
    /// Unsubscribes first because the handler is only needed once per world object.
    /// </summary>
    private void _HandleWorldObjectRemoved(WorldObject worldObject)
    {
        worldObject.remove -= _HandleWorldObjectRemoved;

        NetworkWorldObject networkWorldObjectToRemove = null;
        // Finds the pending key by its value with a linear scan; the break ends the enumeration
        // before Remove, since changing a Dictionary during foreach throws
        // InvalidOperationException.
        foreach (NetworkWorldObject go in _networkWorldObjectsWaitingForAuthority.Keys)
        {
            if (worldObject == _networkWorldObjectsWaitingForAuthority[go])
            {
                networkWorldObjectToRemove = go;
                break;
            }
        }

        // Null when authority already started and the entry was dropped; nothing more happens
        // then.
        if (networkWorldObjectToRemove != null)
        {
            _networkWorldObjectsWaitingForAuthority.Remove(networkWorldObjectToRemove);
            networkWorldObjectToRemove.authorityStart -= _HandleAuthorityStarted;
            // The is check already guarantees the as cast below succeeds.
            if (networkWorldObjectToRemove is NetworkBrick)
            {
                var netWorldObj = networkWorldObjectToRemove as NetworkBrick;
                if (netWorldObj != null)
                {
                    netWorldObj.Remove(false, true);      // do not remove from world in OnlineTowerModel (would be flagged for removal separately, likely checked in same frame by TowerBrickManager.TowerPartRemoveChecker)
                }
            }
            else
            {
                networkWorldObjectToRemove.gameObject.SetActive(false);
                GameObject.Destroy(networkWorldObjectToRemove.gameObject);
            }
        }
    }
    
    /// <summary>
    /// Drops the pending entry and this handler, then runs the deferred Init; the world object's
    /// remove subscription stays, so a later removal finds no entry and only unsubscribes.
    /// </summary>
    private void _HandleAuthorityStarted(NetworkWorldObject networkWorldObject)
    {
        if (_networkWorldObjectsWaitingForAuthority.ContainsKey(networkWorldObject))
        {
            _networkWorldObjectsWaitingForAuthority.Remove(networkWorldObject);
        }
        
        networkWorldObject.authorityStart -= _HandleAuthorityStarted;
        networkWorldObject.Init();
    }

#endregion
}
