/// <summary>
/// A player as it was when a game started: its id and name stay known after it leaves, when
/// netPlayer becomes null.
/// </summary>
public class NetPlayerAtStartup : ICleanup
{
	public NetPlayer netPlayer { get; private set; }
	public string id { get; private set; }
	public string username { get; private set; }

	public NetPlayerAtStartup(NetPlayer netPlayerIn)
	{
		netPlayer = netPlayerIn;
		id = netPlayerIn.id;
		username = netPlayerIn.username;
		NetPlayer.destroy += _HandlePlayerDestroyed;
	}

	public void Cleanup()
	{
		NetPlayer.destroy -= _HandlePlayerDestroyed;
	}

	private void _HandlePlayerDestroyed(NetPlayer player)
	{
		if (player == netPlayer)
		{
			netPlayer = null;
			NetPlayer.destroy -= _HandlePlayerDestroyed;
		}
	}
}
