/*
 * Syncs a Ghost's direction over the network. On the authority side, direction changes go to the
 * server as a command, and the server relays them by RPC so other clients apply them.
 */
using UnityEngine;
using UnityEngine.Networking;


public class NetworkGhost : NetworkWorldObject
{
	private Ghost _ghost
	{
		get { return (Ghost)this._worldObject; }
	}

	protected override void _Init()
	{
		if (this.hasAuthority)
		{
			this._ghost.directionChange += this._HandleDirectionChanged;
		}
	}
	
	protected override void _CreateWorldObject()
	{
		this._worldObject = new Ghost(null);
	}
	
	public override void Cleanup()
	{
		if (this._ghost != null)
		{
			// The handler is attached in _Init only on the authority side, and a null ghost is
			// skipped.
			this._ghost.directionChange -= this._HandleDirectionChanged;
		}
		
		base.Cleanup ();
	}
	
	#region NetworkRoundPlayer

	[Command]
	private void Cmd_SetDirection(int value)
	{
		// A true result from SendCommand ends the call before the relay RPC.
		if (SendCommand(nameof(Cmd_SetDirection), value)) return;
		this.Rpc_SetDirection(value);
	}
	
	[ClientRpc]
	private void Rpc_SetDirection(int value)
	{
		SendRpc(nameof(Rpc_SetDirection), value);
		// If we're not the authority, set the direction on the ghost.
		if (!this.hasAuthority && this._ghost != null)
		{
			this._ghost.direction = value;
		}
	}
	
	private void _HandleDirectionChanged(Ghost ghost, int direction)
	{
		// Sends only while NetManager is connected, so offline changes stay local.
		if (this.hasAuthority && MonoBehaviourSingleton<NetManager>.instance.connected)
		{
			this.Cmd_SetDirection(direction);
		}
	}

	#endregion
}
