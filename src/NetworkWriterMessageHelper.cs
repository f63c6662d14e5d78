/*
 * Sends raw messages built with a NetworkWriter instead of a MessageBase subclass. StartWriter
 * opens a message of this helper's type, the caller writes fields, and a send method finishes it
 * and sends it from the server. Clients receive the raw NetworkReader through receiveMessage and
 * must read fields in the order they were written. No server handler is registered, so only the
 * server sends through it.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

public class NetworkWriterMessageHelper : ICleanup
{
    protected short _msgType;

    private NetworkClient _networkClient;

    public NetworkWriterMessageHelper( short msgType )
    {
        _msgType = msgType;
        _networkClient = NetManager.instance.networkClient;
        NetManager.instance.networkClientChange += _HandleNetworkClientChanged;
        _HandleNetworkClientChanged( NetManager.instance.networkClient );
    }

    public event Action<NetworkReader> receiveMessage;

    public void Cleanup()
    {
        if( NetManager.exists ) NetManager.instance.networkClientChange -= _HandleNetworkClientChanged;
        _CleanupNetworkClientHandler();
    }

    /// <summary>
    /// Each writer from here should be passed to a single send call, which calls FinishMessage to
    /// complete what StartMessage began.
    /// </summary>
    public NetworkWriter StartWriter()
    {
        var writer = new NetworkWriter();
        writer.StartMessage( _msgType );
        return writer;
    }

    //NOTE: Doing this on the server only
    public void SendWriterToAll( NetworkWriter writer )
    {
        // NetworkServer.SendWriterToReady appears to fail to actually
        // send the message to _all_ clients, AFAIC

        if( NetworkServer.active )
        {
            // Sends on channel 0 to each non-null connection. Nothing is sent when no server is
            // active.
            writer.FinishMessage();
            foreach( var conn in NetworkServer.connections )
            {
                if( conn != null )
                {
                    conn.SendWriter( writer, 0 );
                }
            }
        }
    }

    /// <summary>
    /// Finishes the message and sends it to one connection on channel 0, only on an active server.
    /// conn must be non-null.
    /// </summary>
    public void SendWriterToConnection( NetworkWriter writer, NetworkConnection conn )
    {
        if( NetworkServer.active )
        {
            writer.FinishMessage();
            conn.SendWriter( writer, 0 );
        }
    }

    private void _CleanupNetworkClientHandler()
    {
        if( _networkClient != null )
        {
            _networkClient.UnregisterHandler( _msgType );
        }
    }

    protected void _OnReceiveMessage( NetworkReader reader )
    {
        if( receiveMessage != null )
        {
            receiveMessage( reader );
        }
    }

    /// <summary>
    /// Moves the client handler from the previous client to the new one. A null client only
    /// unregisters.
    /// </summary>
    private void _HandleNetworkClientChanged( NetworkClient networkClient )
    {
        _CleanupNetworkClientHandler();

        _networkClient = networkClient;
        if( _networkClient != null ) _networkClient.RegisterHandler( _msgType, _HandleNetworkClientMessage );
    }

    /// <summary>
    /// Passes the reader straight through, so listeners consume its bytes in sequence.
    /// </summary>
    private void _HandleNetworkClientMessage( NetworkMessage netMsg )
    {
        _OnReceiveMessage( netMsg.reader );
    }
}
