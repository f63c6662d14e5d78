// Test hook of the UNet (UnityEngine.Networking) and Steamworks stand-ins: forgets their static state.
// Not part of either real library.

namespace Stubs
{
	/// <summary>Puts the UNet and Steamworks stand-ins back to their state at start-up; the Steamworks user is signed out, the service's shared files stay.</summary>
	public static class NetReset
	{
		public static void Reset()
		{
			UnityEngine.Networking.NetworkLoop.Reset();
			UnityEngine.Networking.NetworkServer.Reset();
			UnityEngine.Networking.NetworkClient.Reset();
			UnityEngine.Networking.ClientScene.Reset();
			UnityEngine.Networking.NetworkTransport.Reset();
			UnityEngine.Networking.NetworkDiscovery.Reset();
			UnityEngine.Networking.NetworkIdentity.clientAuthorityCallback = null;
			UnityEngine.Networking.LogFilter.logError = true;
			Steamworks.SteamState.Reset();
		}
	}
}
