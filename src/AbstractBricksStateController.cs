using UnityEngine;
using UnityEngine.SceneManagement;
using WizardBrick.Util;
using SceneManager = WizardBrick.Util.SceneManager;

/// <summary>
/// Base of the app's screen states. Enable loads the state's scene; once it is loaded the state
/// is updated every frame, _OnStateLoaded runs and the screen fades in from black
/// (TransitionEffect), unless _autoTransitionIn is off and the state calls _StartTransitionIn
/// itself. _LeaveState fades out, then changes state.
/// </summary>
public abstract class AbstractBricksStateController : AbstractStateController
{
	/// <summary>
	/// The scene loaded on Enable; a state without one loads none.
	/// </summary>
	protected string _sceneName;
	protected bool _autoTransitionIn = true;
	protected bool _transitionInStarted;
	protected bool _transitionOutStarted;
	protected bool _transitionOutCompleted;

	private TransitionEffect _transitionIn;
	private TransitionEffect _transitionOut;
	private string _nextState;
	private object _nextStateData;
	private GameObject _updateHelper;
	private UpdateHandler _updateHandler;
	private DataModelString _userIdModel;

	public static void PlayMenuSelectSound()
	{
		new LocalRandomAudioEffect(new string[] { AudioName.MENU_SELECT_01, AudioName.MENU_SELECT_02, AudioName.MENU_SELECT_03, AudioName.MENU_SELECT_04 }, 1f, 0f, .95f, 1.05f, false, false, true).Start();
	}

	public override void Enable(string prevStateName, object data = null)
	{
		base.Enable(prevStateName, data);

		_transitionInStarted = false;
		_transitionOutStarted = false;
		_transitionOutCompleted = false;
		_nextState = null;
		_nextStateData = null;

		// A change of the signed-in user (the current user id) reaches _HandleUserSignedInOrOut.
		if (MonoBehaviourSingleton<UserManager>.exists)
		{
			_userIdModel = MonoBehaviourSingleton<UserManager>.instance.currentUserIdModel;
			if (_userIdModel != null)
			{
				_userIdModel.valueChanged += _HandleUserIdChanged;
			}
		}

		_LoadScene();
	}

	public override void Disable(string nextStateName)
	{
		UnityEngine.SceneManagement.SceneManager.sceneLoaded -= _HandleSceneLoaded;

		if (_userIdModel != null)
		{
			_userIdModel.valueChanged -= _HandleUserIdChanged;
			_userIdModel = null;
		}

		if (_updateHelper != null)
		{
			_updateHandler.update -= UpdateController;
			GameObject.Destroy(_updateHelper);
			_updateHelper = null;
		}

		_CleanupTransitionIn();
		_CleanupTransitionOut();

		base.Disable(nextStateName);
	}

	/// <summary>
	/// Keeps the running fade going (its spinner and input timer).
	/// </summary>
	public override void UpdateController()
	{
		base.UpdateController();

		if (_transitionIn != null)
		{
			_transitionIn.Update();
		}

		if (_transitionOut != null)
		{
			_transitionOut.Update();
		}
	}

	protected virtual void _OnStateLoaded()
	{
		if (_autoTransitionIn)
		{
			_StartTransitionIn(0f);
		}
	}

	protected void _StartTransitionIn(float delay)
	{
		_transitionInStarted = true;
		_CleanupTransitionIn();

		_transitionIn = new TransitionEffect(true);
		_transitionIn.delay = delay;
		_transitionIn.finish += _HandleTransitionInFinish;
		_transitionIn.Start();
	}

	protected virtual void _TransitionInFinished()
	{
	}

	/// <summary>
	/// Fades out, then changes to the state once _CheckPreStateChange allows it. A second call while
	/// leaving is dropped.
	/// </summary>
	protected void _LeaveState(string stateName, object data = null)
	{
		if (_transitionOutStarted)
		{
			return;
		}

		_nextState = stateName;
		_nextStateData = data;
		_transitionOutStarted = true;
		_transitionOutCompleted = false;

		_CleanupTransitionIn();
		_transitionOut = new TransitionEffect(false);
		_transitionOut.finish += _HandleTransitionOutFinish;
		_transitionOut.Start();
	}

	/// <summary>
	/// Asked once the fade out is done; returning false holds the change until _DoStateChange or
	/// _CancelStateChange.
	/// </summary>
	protected virtual bool _CheckPreStateChange()
	{
		return true;
	}

	protected void _DoStateChange()
	{
		Singleton<StateManager>.instance.ChangeState(_nextState, _nextStateData);
	}

	/// <summary>
	/// Drops the held change and fades the screen back in.
	/// </summary>
	protected void _CancelStateChange()
	{
		_nextState = null;
		_nextStateData = null;
		_transitionOutStarted = false;
		_transitionOutCompleted = false;

		_CleanupTransitionOut();
		_StartTransitionIn(0f);
	}

	/// <summary>
	/// By default a sign-in change sends the app back to the start screen.
	/// </summary>
	protected virtual void _HandleUserSignedInOrOut(IUser user)
	{
		_LeaveState("START");
	}

	/// <summary>
	/// The scene comes in on a later frame; a state without a scene counts as loaded at once.
	/// </summary>
	private void _LoadScene()
	{
		if (_sceneName == null)
		{
			_OnSceneLoaded();
			return;
		}

		UnityEngine.SceneManagement.SceneManager.sceneLoaded += _HandleSceneLoaded;
		MonoBehaviourSingleton<SceneManager>.instance.LoadSceneAsync(_sceneName);
	}

	private void _HandleSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		if (scene.name == _sceneName)
		{
			UnityEngine.SceneManagement.SceneManager.sceneLoaded -= _HandleSceneLoaded;
			_OnSceneLoaded();
		}
	}

	private void _OnSceneLoaded()
	{
		_updateHelper = new GameObject("StateUpdateHelper");
		_updateHandler = _updateHelper.AddComponent<UpdateHandler>();
		_updateHandler.update += UpdateController;

		_OnStateLoaded();
	}

	private void _CleanupTransitionIn()
	{
		if (_transitionIn != null)
		{
			_transitionIn.finish -= _HandleTransitionInFinish;
			_transitionIn.Cleanup();
			_transitionIn = null;
		}
	}

	private void _CleanupTransitionOut()
	{
		if (_transitionOut != null)
		{
			_transitionOut.finish -= _HandleTransitionOutFinish;
			_transitionOut.Cleanup();
			_transitionOut = null;
		}
	}

	private void _HandleTransitionInFinish(AbstractEffect effect)
	{
		_TransitionInFinished();
	}

	private void _HandleTransitionOutFinish(AbstractEffect effect)
	{
		_transitionOutCompleted = true;

		if (_CheckPreStateChange())
		{
			_DoStateChange();
		}
	}

	private void _HandleUserIdChanged(string userId, string prevUserId)
	{
		_HandleUserSignedInOrOut(MonoBehaviourSingleton<UserManager>.instance.currentUser);
	}
}
