/*
 * Binds one message type to both server and client handlers. A client Send goes to the server, and
 * the server relays each message to clients, optionally skipping the sender. Clients raise
 * receiveMessage and remember the last message. When authoritative is true, server-side messages
 * are held and handed to serverReceiveMessage instead, and only go out when Authorize is called.
 * Cleanup undoes the registrations and the client-change subscription.
 */
using System;
using UnityEngine.Networking;

public class NetworkMessageHelper<T> : ICleanup
    where T : MessageBase, new()
{
    /// <summary>
    /// The message id used for every handler registration and every send.
    /// </summary>
    protected short _msgType;
    /// <summary>
    /// When true, the server relays nothing on its own. A serverReceiveMessage listener must
    /// decide, then call Authorize.
    /// </summary>
    public bool authoritative = false;

    private NetworkClient _networkClient;
    /// <summary>
    /// Last message decoded on the client. It is returned by RetrieveLastMessage.
    /// </summary>
    private T _lastMessage;

    /// <summary>
    /// Message waiting on the server. It is set by Send or an incoming message and cleared to null
    /// after every relay.
    /// </summary>
    protected T _lastServerMessage;
    /// <summary>
    /// Sender of the waiting message, null for server-originated sends. It is used to skip that
    /// connection when _sendToOriginatingConection is false.
    /// </summary>
    private NetworkConnection _lastOriginatingConnection;

    private bool _sendToOriginatingConection;

    /// <summary>
    /// Registers the server handler whether or not a server is running. It then subscribes to
    /// client changes and calls the change handler once, so the current client, if any, is
    /// registered too.
    /// </summary>
    public NetworkMessageHelper( short msgType, bool sendToOriginatingConectionIn = true )
    {
        _msgType = msgType;
        _networkClient = NetManager.instance.networkClient;
        _sendToOriginatingConection = sendToOriginatingConectionIn;

        NetworkServer.RegisterHandler( _msgType, _HandleNetworkServerMessage );
        NetManager.instance.networkClientChange += _HandleNetworkClientChanged;
        _HandleNetworkClientChanged( NetManager.instance.networkClient );
    }

    public event Action<MessageBase> receiveMessage;

    public event Action<MessageBase> serverReceiveMessage;

    /// <summary>
    /// Only touches NetManager.instance when NetManager.exists is true. Server and client handlers
    /// for the message type are always unregistered.
    /// </summary>
    public virtual void Cleanup()
    {
        if( NetManager.exists ) NetManager.instance.networkClientChange -= _HandleNetworkClientChanged;
        NetworkServer.UnregisterHandler( _msgType );
        _CleanupNetworkClientHandler();
    }

    /// <summary>
    /// A running server takes priority over a client. When neither a server is active nor the
    /// client is connected, the message is dropped without notice.
    /// </summary>
    public void Send( T msg )
    {
        if( NetworkServer.active )
        {
            _lastServerMessage = msg;
            _SendMessageToClients( msg );
        }
        else if( NetManager.instance.connected )
        {
            _networkClient.Send( _msgType, msg );
        }
    }

    /// <summary>
    /// Does nothing unless authoritative is set and a server is active. Otherwise it force-sends
    /// the waiting message, excluding its sender as configured.
    /// </summary>
    public void Authorize()
    {
        if( !authoritative || !NetworkServer.active ) return;

        _SendMessageToClients( _lastServerMessage, true, _lastOriginatingConnection );
    }

    public T RetrieveLastMessage()
    {
        return _lastMessage;
    }

    /// <summary>
    /// Relays now when not authoritative or when forced. Otherwise it passes the message to
    /// serverReceiveMessage and warns if no listener handled it.
    /// </summary>
    protected virtual void _SendMessageToClients( T msg, bool forceSend = false, NetworkConnection originatingConnection = null )
    {
        if( !authoritative || forceSend )
        {
            _DoSendMessageToClients( msg, originatingConnection );
        }
        else
        {
            if( !_OnServerReceiveMessage( msg ) )
            {
                UnityEngine.Debug.LogWarning( "MessageHelper set to authoritative but no event listener registered for serverReceiveMessage event!" );
            }
        }
    }

    /// <summary>
    /// With a known sender and _sendToOriginatingConection false, it sends to each non-null
    /// connection whose id differs from the sender's. In every other case it sends to all. Pending
    /// state is then cleared.
    /// </summary>
    protected void _DoSendMessageToClients( T msg, NetworkConnection originatingConnection = null )
    {
        if( ( originatingConnection != null ) && !_sendToOriginatingConection )
        {
            foreach( var connection in NetworkServer.connections )
            {
                if( ( connection != null ) && ( originatingConnection.connectionId != connection.connectionId ) )
                {
                    NetworkServer.SendToClient( connection.connectionId, _msgType, msg );
                }
            }
        }
        else
        {
            NetworkServer.SendToAll( _msgType, msg );
        }

        _lastOriginatingConnection = null;
        _lastServerMessage = null;
    }

    private void _CleanupNetworkClientHandler()
    {
        if( _networkClient != null )
        {
            _networkClient.UnregisterHandler( _msgType );
        }
    }

    protected void _OnReceiveMessage( MessageBase message )
    {
        if( receiveMessage != null )
        {
            receiveMessage( message );
        }
    }

    /// <summary>
    /// Returns whether any listener was subscribed, so callers can tell when an authoritative
    /// message went nowhere.
    /// </summary>
    protected bool _OnServerReceiveMessage( MessageBase message )
    {
        if( serverReceiveMessage != null )
        {
            serverReceiveMessage( message );
            return true;
        }
        return false;
    }

    /// <summary>
    /// Moves the client handler from the previous client to the new one. A null client just leaves
    /// the handler unregistered.
    /// </summary>
    private void _HandleNetworkClientChanged( NetworkClient networkClient )
    {
        _CleanupNetworkClientHandler();

        _networkClient = networkClient;
        if( _networkClient != null ) _networkClient.RegisterHandler( _msgType, _HandleNetworkClientMessage );
    }

    /// <summary>
    /// Stores the message before raising the event, so listeners can also reach it through
    /// RetrieveLastMessage.
    /// </summary>
    private void _HandleNetworkClientMessage( NetworkMessage netMsg )
    {
        _lastMessage = netMsg.ReadMessage<T>();
        _OnReceiveMessage( _lastMessage );
    }

    /// <summary>
    /// Records the message and its sender, then relays it without forcing. This lets authoritative
    /// mode hold it for serverReceiveMessage.
    /// </summary>
    private void _HandleNetworkServerMessage( NetworkMessage netMsg )
    {
        _lastServerMessage = netMsg.ReadMessage<T>();
        _lastOriginatingConnection = netMsg.conn;
        _SendMessageToClients( _lastServerMessage, false, _lastOriginatingConnection );
    }
}
