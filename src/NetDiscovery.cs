/*
 * Subclass of Unity's NetworkDiscovery that re-raises each received broadcast through the
 * receiveBroadcast event and keeps its GameObject alive across scene loads.
 */
using System;
using UnityEngine;

public class NetDiscovery : UnityEngine.Networking.NetworkDiscovery
{
    public NetDiscovery()
    {
    }

    public event Action<string, string> receiveBroadcast;

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    private void _OnReceiveBroadCast(string fromAddress, string data)
    {
        if (receiveBroadcast != null)
        {
            receiveBroadcast(fromAddress, data);
        }
    }

    public override void OnReceivedBroadcast(string fromAddress, string data)
    {
        _OnReceiveBroadCast(fromAddress, data);
    }
}
