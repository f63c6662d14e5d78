/*
 * Defines the matchmaking surface for subclasses to override. The virtual search, create, join,
 * invite and disconnect calls throw NotSupportedException unless overridden, and outcomes are
 * reported through the protected _On helpers, which raise the public events. Peer data comes from
 * a NetConnectionManager, which must be supplied through SetNetConnectionManager before host
 * migration or any other code that reads _netConnectionManager. Property getters go through
 * overridable hooks, so a subclass can replace how openness, connection state and the session id
 * are reported.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.NetworkSystem;

using System;
using System.Net;

/**
 * Base class for MatchMakers
 */
public abstract class AbstractMatchMaker : ICleanup
{
	public event Action noMatchFound;
	public event Action<AbstractMatchData> matchFound;
	public event Action create;
	public event Action join;
	public event Action disconnect;
	public event Action error;
	public event Action connectionError;
	public event Action<string> joinFailed;
	
	/// <summary>
	/// Both accessors go through virtual hooks, and by default they just store and return
	/// _openToNewPlayers.
	/// </summary>
	public bool openToNewPlayers { get { return _GetOpenToNewPlayers(); } set { _SetOpenToNewPlayers(value); } }
	public bool connectionAvailable { get { return _GetConnectionAvailable(); } }
	public bool newConnectionsAllowed { get { return _GetNewConnectionsAllowed(); } }
	public int eloScore { get; protected set; }
	public bool inPrivateSession { get; protected set; }
	public string sessionId { get { return _GetSessionId(); } }
	
	public const string ROOM_FULL = "ROOM_FULL";
	public const string GAME_STARTED = "GAME_STARTED";
	public const string INVALID_USER = "INVALID_USER";
	public const string NET_ERROR = "NET_ERROR";
	
	protected NetConnectionManager _netConnectionManager;
	protected bool _openToNewPlayers = true;
	
	public AbstractMatchMaker() {}
	
	// Destructor
	public virtual void Cleanup() {}
	
	// Find match
	public virtual void FindMatch(bool regional = true, int targetMatchSpace = 1, string selectedWorld = null, string selectedType = null, string selectedMatchType = null, int eloScore = 0, int eloSearchRange = 0)
	{
		// The base implementation throws; only matchmakers that support searching override it.
		throw new NotSupportedException();
	}
	
	// Create match
	public virtual void CreateMatch(string gameName, string world, string type, string matchType, int eloScore, bool privateMatch)
	{
		throw new NotSupportedException();
	}
	
	// Join session
	public virtual void Join(AbstractMatchData matchData)
	{
		throw new NotSupportedException();
	}
	
	// Disconnect
	public virtual void Disconnect()
	{
		throw new NotSupportedException();
	}
	
	// Invite
	public virtual void Invite()
	{
		throw new NotSupportedException();
	}

	// Invite IDs
	public virtual void InviteIds(string[] inviteIds, string message)
	{
		throw new NotSupportedException();
	}
	
	// Join invited session
	public virtual void JoinInvitedSession()
	{
		throw new NotSupportedException();
	}
	
	// Start host migration
	public virtual void StartHostMigration()
	{
		PeerInfoMessage newHost = null;
		
		// The first peer in the manager's list order that is not flagged as host becomes the new
		// host.
		foreach(PeerInfoMessage peer in _netConnectionManager.peers)
		{
			if(!peer.isHost)
			{
				newHost = peer;
				break;
			}
		}
		
		// If the chosen peer is the local player, this instance starts hosting; otherwise it
		// reconnects to the chosen peer's address.
		if(newHost.isYou)
		{
			_netConnectionManager.StartMigratedHost();
		}
		else
		{
			_netConnectionManager.ConnectMigrated(newHost.address);
		}
	}
	
	// Get the peer's endpoint
	public virtual EndPoint GetPeerEndPoint(PeerInfoMessage peer)
	{
		// IPAddress.Parse accepts only numeric IPv4 or IPv6 text and throws FormatException
		// otherwise, so peer.address must be a literal address, not a host name.
		return new IPEndPoint(IPAddress.Parse(peer.address), peer.port);
	}
	
	// Set NetConnectionManager
	public virtual void SetNetConnectionManager(NetConnectionManager netConnectionManager)
	{
		_netConnectionManager = netConnectionManager;
	}

	// Dispatch no match event
	protected void _OnNoMatchFound()
	{
		// The null check skips the call when nobody has subscribed, and every _On helper below
		// follows the same pattern.
		if(noMatchFound != null)
		{
			noMatchFound();
		}
	}

	// Dispatch match event
	protected void _OnMatchFound(AbstractMatchData matchData)
	{
		if(matchFound != null)
		{
			matchFound(matchData);
		}
	}
	
	// Dispatch join event
	protected void _OnJoin()
	{
		if(join != null)
		{
			join();
		}
	}
	
	// Dispatch create event
	protected void _OnCreate()
	{
		if(create != null)
		{
			create();
		}
	}
	
	// Dispatch disconnect event
	protected void _OnDisconnect()
	{
		if(disconnect != null)
		{
			disconnect();
		}
	}
	
	// Dispatch error event
	protected void _OnError()
	{
		if(error != null)
		{
			error();
		}
	}
	
	// Dispatch connection error event
	protected void _OnConnectionError()
	{
		if(connectionError != null)
		{
			connectionError();
		}
	}
	
	// Dispatch join failed
	protected void _OnJoinFailed(string errorCode)
	{
		if(joinFailed != null)
		{
			joinFailed(errorCode);
		}
	}
	
	// Get new players allowed
	protected virtual bool _GetOpenToNewPlayers()
	{
		return _openToNewPlayers;
	}

	// Set new players allowed
	protected virtual void _SetOpenToNewPlayers(bool openToNewPlayers)
	{
		_openToNewPlayers = openToNewPlayers;
	}
	
	// Get whether the connection is alive
	protected virtual bool _GetConnectionAvailable()
	{
		// Returns true unconditionally unless a subclass overrides it.
		return true;
	}
	
	// Get whether you can make new connections to the server
	protected virtual bool _GetNewConnectionsAllowed()
	{
		// By default this mirrors openToNewPlayers, so closing a session to new players also
		// reports that new connections are not allowed.
		return _openToNewPlayers;
	}
	
	// Get current session ID
	protected virtual string _GetSessionId()
	{
		// There is no session by default, so sessionId is null unless a subclass supplies one.
		return null;
	}
}
