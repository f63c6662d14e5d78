using UnityEngine;

/**
 * Simple request model for pingtests
 */
public class HostInfo
{
	public string ipAddress;
	public int port;

	/// <summary>
	/// Holds the address and port of one host for a ping test.
	/// </summary>
	public HostInfo(string ipAddressIn, int portIn)
	{
		ipAddress = ipAddressIn;
		port = portIn;
	}
}
