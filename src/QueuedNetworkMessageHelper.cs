/*
 * Adds replay to NetworkMessageHelper. Each message the server relays is kept in a list and sent
 * again to every client that connects later. ForceResend pushes the whole list to all clients
 * again. In authoritative mode, only entries sent through Authorize count as authorized and are
 * replayed. The code only ever adds entries to the list.
 */
using UnityEngine.Networking;
using System.Collections.Generic;


public class QueuedNetworkMessageHelper<T> : NetworkMessageHelper<T>
    where T : MessageBase, new()
{
    /// <summary>
    /// Kept in relay order, so replays reach clients in the same order as the originals.
    /// </summary>
    private List<QueuedMessage> _queuedMessages = new List<QueuedMessage>();

    /// <summary>
    /// Uses the base default of sending back to the originating connection. Client-connect events
    /// trigger a replay to the new connection.
    /// </summary>
    public QueuedNetworkMessageHelper( short msgType ) : base( msgType )
    {
        NetManager.instance.clientConnect += _HandleClientConnected;
    }

    public override void Cleanup()
    {
        if( NetManager.exists ) NetManager.instance.clientConnect -= _HandleClientConnected;
        base.Cleanup();
    }

    /// <summary>
    /// Resends each eligible entry with its stored sender exclusion. Each call to
    /// _DoSendMessageToClients also clears the base's waiting message and sender.
    /// </summary>
    public void ForceResend()
    {
        foreach( var message in _queuedMessages )
        {
            if( !authoritative || message.authorized )
                _DoSendMessageToClients( (T)message.message, message.originatingConnection );
        }
    }

    /// <summary>
    /// Same decision as the base, but every relayed message is queued. authorized records
    /// forceSend, so in non-authoritative mode normal sends are stored unauthorized yet still
    /// replayed by the !authoritative check. A missing listener is logged as an error here rather
    /// than a warning.
    /// </summary>
    protected override void _SendMessageToClients( T msg, bool forceSend = false, NetworkConnection originatingConnection = null )
    {
        if( !authoritative || forceSend )
        {
            _DoSendMessageToClients( msg, originatingConnection );
            _queuedMessages.Add(
                new QueuedMessage() {
                    message = msg,
                    authorized = forceSend,
                    originatingConnection = originatingConnection
                }
            );
        }
        else
        {
            if( !_OnServerReceiveMessage( msg ) )
            {
                UnityEngine.Debug.LogError( "MessageHelper set to authoritative but no event listener registered for serverReceiveMessage event!" );
            }
        }
    }

    /// <summary>
    /// Sends every eligible entry to the new connection only. If authoritative is turned on later,
    /// earlier unauthorized entries stop being replayed.
    /// </summary>
    private void _HandleClientConnected( NetworkConnection conn )
    {
        foreach( var message in _queuedMessages )
        {
            if( !authoritative || message.authorized )
                NetworkServer.SendToClient( conn.connectionId, _msgType, message.message );
        }
    }
}
