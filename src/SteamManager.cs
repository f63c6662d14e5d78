using Steamworks;
using UnityEngine;

/// <summary>
/// Starts Steam when first used, pumps its callbacks each frame and runs the queued Steam commands
/// (leaderboard uploads and downloads) one after another.
/// </summary>
public class SteamManager : MonoBehaviour
{
	private static SteamManager _instance;

	private bool _initialized;
	private CommandQueue _commandQueue;

	/// <summary>
	/// The one instance, created on first use.
	/// </summary>
	public static SteamManager Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject gameObject = new GameObject("SteamManager");
				DontDestroyOnLoad(gameObject);
				_instance = gameObject.AddComponent<SteamManager>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Whether Steam started.
	/// </summary>
	public static bool Initialized
	{
		get { return Instance._initialized; }
	}

	/// <summary>
	/// Queues a command; it runs once the ones before it are done.
	/// </summary>
	public void AddCommand(ICommand command, bool necessary)
	{
		_commandQueue.AddCommand(command, necessary);
	}

	private void Awake()
	{
		_instance = this;
		_commandQueue = new CommandQueue(true, null, null, true);
		_commandQueue.Start();
		_initialized = SteamAPI.Init();
		if (!_initialized)
		{
			Debug.LogError("SteamAPI.Init() failed");
			return;
		}
		// Invites arrive while the game runs, so the invite manager starts with Steam.
		gameObject.AddComponent<SteamInviteManager>();
	}

	private void Update()
	{
		if (_initialized)
		{
			SteamAPI.RunCallbacks();
		}
	}

	private void OnDestroy()
	{
		if (_instance != this)
		{
			return;
		}
		_instance = null;
		_commandQueue.Stop();
		if (_initialized)
		{
			SteamAPI.Shutdown();
		}
	}
}
