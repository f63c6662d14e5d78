/*
 * Moves one message id between clients and server. The constructor registers the server handler
 * and follows NetManager's current client, moving the client handler to each new client. Each
 * incoming message is read as that side's type and raised as an event. Each send first checks that
 * its side is connected or active. Cleanup undoes every registration and is needed before the
 * helper is dropped.
 */
using System;
using UnityEngine.Networking;

/// <summary>
/// One message type used both ways with a different message each way: clients send TToServer to
/// the server (serverReceiveMessage), the server sends TToClient to every client
/// (clientReceiveMessage). Nothing is relayed on its own.
/// </summary>
public class ServerClientNetworkMessageHelper<TToClient, TToServer> : ICleanup
    where TToClient : MessageBase, new()
    where TToServer : MessageBase, new()
{
    /// <summary>
    /// The single id used to register handlers on both sides and to send in both directions.
    /// </summary>
    private short _msgType;
    /// <summary>
    /// The client whose handler is currently registered; null while NetManager has no client.
    /// </summary>
    private NetworkClient _networkClient;

    public event Action<MessageBase> clientReceiveMessage;
    public event Action<MessageBase> serverReceiveMessage;

    public ServerClientNetworkMessageHelper( short msgType )
    {
        _msgType = msgType;

        NetworkServer.RegisterHandler( _msgType, _HandleNetworkServerMessage );
        NetManager.instance.networkClientChange += _HandleNetworkClientChanged;
        // Called once directly so a client that already exists also gets the handler.
        _HandleNetworkClientChanged( NetManager.instance.networkClient );
    }

    public void Cleanup()
    {
        // The exists check keeps Cleanup from touching NetManager.instance once no NetManager
        // exists.
        if( NetManager.exists ) NetManager.instance.networkClientChange -= _HandleNetworkClientChanged;
        NetworkServer.UnregisterHandler( _msgType );
        _CleanupNetworkClientHandler();
    }

    /// <summary>
    /// Dropped when not connected.
    /// </summary>
    public void SendToServer( TToServer msg )
    {
        if( _networkClient != null && NetManager.instance.connected )
        {
            _networkClient.Send( _msgType, msg );
        }
    }

    /// <summary>
    /// Only the server sends to clients.
    /// </summary>
    public void SendToClients( TToClient msg )
    {
        if( NetworkServer.active )
        {
            NetworkServer.SendToAll( _msgType, msg );
        }
    }

    private void _CleanupNetworkClientHandler()
    {
        if( _networkClient != null )
        {
            _networkClient.UnregisterHandler( _msgType );
        }
    }

    private void _HandleNetworkClientChanged( NetworkClient networkClient )
    {
        // Unregisters from the old client first, so a replaced client no longer raises
        // clientReceiveMessage here.
        _CleanupNetworkClientHandler();

        _networkClient = networkClient;
        if( _networkClient != null )
        {
            _networkClient.RegisterHandler( _msgType, _HandleNetworkClientMessage );
        }
    }

    private void _HandleNetworkClientMessage( NetworkMessage netMsg )
    {
        // Read as TToClient, because on this side messages come only from the server.
        TToClient msg = netMsg.ReadMessage<TToClient>();
        if( clientReceiveMessage != null )
        {
            clientReceiveMessage( msg );
        }
    }

    private void _HandleNetworkServerMessage( NetworkMessage netMsg )
    {
        TToServer msg = netMsg.ReadMessage<TToServer>();
        if( serverReceiveMessage != null )
        {
            serverReceiveMessage( msg );
        }
    }
}
