using UnityEngine;

/// <summary>
/// The Init scene's object: runs the start-up commands in the order their dependencies force,
/// with the save and user steps that no command holds, then enters the START state.
/// </summary>
public class InitBehaviour : MonoBehaviour
{
	private CommandQueue _queue;

	private void Start()
	{
		// The save template must exist before the commands register their save models.
		Singleton<SaveDataManager>.instance.Init();

		_queue = new CommandQueue(false, _HandleSettingsInitDone, _HandleInitFailed, true);
		_queue.AddCommand(new InitLanguageCommand(), true);
		_queue.AddCommand(new InitResourcesCommand(), true);
		_queue.AddCommand(new InitFontsCommand(), true);
		_queue.AddCommand(new InitAudioResourcesCommand(), true);
		_queue.AddCommand(new InitBricksCommand(), true);
		_queue.AddCommand(new InitNetCommand(), true);
		_queue.AddCommand(new InitQualitySettingsCommand(), true);
		_queue.AddCommand(new InitRemoteSettingsCommand(), true);
		_queue.AddCommand(new InitPlayerStatsCommand(), true);
		_queue.AddCommand(new InitLeaderboardsCommand(), true);
		_queue.AddCommand(new InitSpellsCommand(), true);
		// The trial levels and worlds register their progress models too.
		_queue.AddCommand(new InitGameTypesAndModesCommand(), true);
		_queue.AddCommand(new InitCharacterManagerCommand(), true);
		_queue.AddCommand(new InitBrickPackManagerCommand(), true);
		_queue.AddCommand(new InitInputViewProfilesCommand(), true);
		_queue.Start();
	}

	/// <summary>
	/// Every save model is registered: the users come in now, each with its copy of them.
	/// </summary>
	private void _HandleSettingsInitDone(object data)
	{
		// Each user's save data, cloned from the template as the user comes in, also keeps that user's own stats totals.
		MonoBehaviourSingleton<UserManager>.instance.userAdded += user => Singleton<SaveDataManager>.instance.GetSaveData(user).RegisterSaveModel("GS", new UserGameStats(user.gameStats));
		MonoBehaviourSingleton<UserManager>.instance.SetImplementation(new PCUserManager());
		MonoBehaviourSingleton<UserManager>.instance.Init();

		InputManager inputManager = MonoBehaviourSingleton<InputManager>.instance;
		_queue = new CommandQueue(false, _HandleInitDone, _HandleInitFailed, true);
		_queue.AddCommand(new InitCurrentUserSaveData(), true);
		_queue.AddCommand(new InitPlayerGUIDCommand(), true);
		_queue.AddCommand(new LoadStandaloneRemoteSettings(), true);
		_queue.AddCommand(new InitPrewarmLeaderboardCommand(), false);
		_queue.AddCommand(new InitDLCCommand(), false);
		_queue.AddCommand(new InitPCDLCMappingCommand(), false);
		_queue.AddCommand(new MapKeyboardInputCommand(inputManager, inputManager.gameObject.AddComponent<KeyInputMethod>()), true);
		_queue.AddCommand(new MapControllerInputCommand(inputManager, inputManager.gameObject.AddComponent<InControlInputMethod>()), true);
		_queue.AddCommand(new InitEffectTriggersCommand(), true);
		_queue.AddCommand(new InitExplanationsCommand(), true);
		_queue.AddCommand(new InitFPSCapCommand(), true);
		_queue.AddCommand(new InitDebugCommand(), true);
		// Analytics numbers the single-player levels, so the game types come first.
		_queue.AddCommand(new InitAnalyticsCommand(), false);
		_queue.AddCommand(new InitStatesCommand(), true);
		_queue.Start();
	}

	private void _HandleInitDone(object data)
	{
		Debug.Log("Init done");
		Singleton<StateManager>.instance.ChangeState(AppArea.START.ToString());
	}

	private void _HandleInitFailed(object data)
	{
		Debug.LogError("Init failed: " + data);
	}
}
