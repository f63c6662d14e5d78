/*
 * Matches players on the local network using Unity network discovery broadcasts instead of Steam.
 * CreateMatch starts a host and advertises it, while FindMatch listens as a client. The first
 * broadcast received ends the search and stores the sender's address. Update must be called every
 * frame: it ends a search with no match after three seconds, and it performs the actual Connect
 * for a stored address. All these paths share the discovery object and its receiveBroadcast
 * subscription, so each one stops broadcasting or unsubscribes before moving on.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.NetworkSystem;

public class LocalDiscoveryMatchMaker : AbstractMatchMaker, IUpdatable
{
    private const int _BROADCAST_PORT_START = 27897;
    private const int _BROADCAST_KEY = 2212;
    private const int _BROADCAST_VERSION = 1;
    private const int _BROADCAST_INTERVAL = 1000;

    private const float _SEARCH_TIMEOUT = 3;

    private NetDiscovery _networkDiscovery;

    private UnityEngine.Networking.NetworkClient _networkClient;

    private bool _searching;
    private float _startSearchTime;

    /// <summary>
    /// Set by the broadcast handler and consumed by Update, which connects to it and then resets it
    /// to empty.
    /// </summary>
    private string _connectAddress = string.Empty;

    public LocalDiscoveryMatchMaker()
    {
        _networkDiscovery = WBTools.CreateMonoBehaviourObject<NetDiscovery>();
        _networkDiscovery.name = "Network Discovery";

        _networkDiscovery.broadcastPort = _BROADCAST_PORT_START;
        // Array.IndexOf yields the position of RELEASE among SettingsProfile's constant names, or
        // -1 if it is absent. For a position of 2 the key becomes 2214, so builds whose constant
        // lists place it differently broadcast with different keys.
        _networkDiscovery.broadcastKey = _BROADCAST_KEY + Array.IndexOf<string>(ReflectionUtil.GetConstantNames(typeof(SettingsProfile)), "RELEASE");
        _networkDiscovery.broadcastVersion = _BROADCAST_VERSION;
        _networkDiscovery.broadcastInterval = _BROADCAST_INTERVAL;

        _networkDiscovery.useNetworkManager = false;
        _networkDiscovery.showGUI = false;

        // Initialize has to run before StartAsClient or StartAsServer can open the broadcast
        // socket.
        _networkDiscovery.Initialize();
    }

    public override void Cleanup()
    {
        if (_networkDiscovery != null)
        {
            _networkDiscovery.receiveBroadcast -= _HandleBroadcastReceived;

            if (_networkDiscovery.running)
            {
                _networkDiscovery.StopBroadcast();
            }
        }
    }

    public void Update()
    {
        // _searching is cleared both here and in the broadcast handler, so a search reports either
        // a timeout or a join, not both.
        if (_searching && Time.time > _startSearchTime + _SEARCH_TIMEOUT)
        {
            _searching = false;
            _networkDiscovery.receiveBroadcast -= _HandleBroadcastReceived;
            if (_networkDiscovery.running)
            {
                _networkDiscovery.StopBroadcast();
            }
            _OnNoMatchFound();
        }

        if (!string.IsNullOrEmpty(_connectAddress))
        {
            _netConnectionManager.Connect(_connectAddress);
            _connectAddress = string.Empty;
        }
    }

    public override void FindMatch(bool regional = true, int targetMatchSpace = 1, string selectedWorld = null, string selectedType = null, string selectedMatchType = null, int eloScore = 0, int eloSearchRange = 0)
    {
        Debug.Log("Find match...");

        // Stopping and clearing first lets a repeated search start fresh instead of reusing
        // broadcasts heard earlier.
        if (_networkDiscovery.running)
        {
            _networkDiscovery.StopBroadcast();
            _networkDiscovery.broadcastsReceived.Clear();
        }

        _searching = true;
        _startSearchTime = Time.time;
        // The handler is removed again in the broadcast handler and in Cleanup; it is removed
        // before subscribing so a second FindMatch does not subscribe it twice.
        _networkDiscovery.receiveBroadcast -= _HandleBroadcastReceived;
        _networkDiscovery.receiveBroadcast += _HandleBroadcastReceived;
        _networkDiscovery.StartAsClient();
    }

    public override void CreateMatch(string gameName, string world, string type, string matchType, int eloScore, bool privateMatch)
    {
        Debug.Log("Create match...");

        if (_networkDiscovery.running)
        {
            _networkDiscovery.StopBroadcast();
        }

        _searching = false;
        _netConnectionManager.StartHost();
        _networkDiscovery.StartAsServer();

        _OnCreate();
    }

    public override void Disconnect()
    {
        if (_networkDiscovery != null && _networkDiscovery.running)
        {
            _networkDiscovery.StopBroadcast();
        }
    }

    /// <summary>
    /// Only the first broadcast of a search is used: the handler unsubscribes itself and stops
    /// listening, and the Connect happens later in Update.
    /// </summary>
    private void _HandleBroadcastReceived(string fromAddress, string data)
    {
        Debug.Log("_HandleBroadcastReceived " + fromAddress + " " + data);

        _searching = false;
        if (_networkDiscovery.running)
        {
            _networkDiscovery.StopBroadcast();
        }
        _networkDiscovery.receiveBroadcast -= _HandleBroadcastReceived;
        _connectAddress = fromAddress;
        _OnJoin();
    }
}
