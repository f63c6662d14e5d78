/// <summary>
/// Plays one sound effect through the AudioManager singleton and follows the AudioController it
/// returns. By default the effect completes as soon as playback starts and finishes when the
/// controller reports complete. With waitOnComplete, both happen at that report. When PlaySfx
/// returns no controller, the effect completes and finishes immediately. Subclasses change the
/// protected name and pitch before calling base._Start.
/// </summary>
public class AudioEffect : AbstractEffect {
	public bool syncOnline = false;

	protected string _resourceName;
	protected bool _waitOnComplete;
	protected float _volume;
	protected float _delay;
	protected float _pitch;
	protected bool _loop;

	protected AudioController _audioController;

	/// <summary>
	/// Defaults to instant and to syncOnline true; the target stays null.
	/// </summary>
	public AudioEffect(string resourceName, float volume = 1.0f, float delay = 0.0f,
	                   float pitch = 1.0f, bool loop = false, bool waitOnComplete = false, bool instant = true, bool syncOnlineIn = true) : base(instant) {
		_resourceName = resourceName;
		_volume = volume;
		_delay = delay;
		_pitch = pitch;
		_loop = loop;
		_waitOnComplete = waitOnComplete;

		syncOnline = syncOnlineIn;
	}

	protected override void _Cleanup() {
		_CleanupAudioSourceController();
	}

	void _CleanupAudioSourceController() {
		if (_audioController != null) {
			_audioController.complete -= _HandleAudioCompleted;
			// Clearing the reference makes Stop and later cleanup do nothing once the sound has
			// ended.
			_audioController = null;
		}
	}

	public override string ToString() {
		return string.Format("[AudioEffect({0})]", _resourceName);
	}

	public void Stop() {
		if(_audioController != null) {
			_audioController.Stop();
		}
	}

	public override AbstractEffect Clone() {
		return new AudioEffect(_resourceName, _volume, _delay, _pitch, _loop, _waitOnComplete, instant, syncOnline);
	}

	protected override void _Start() {
		_audioController = MonoBehaviourSingleton<AudioManager>.instance.PlaySfx(_resourceName, _volume, _delay,
		                                                                         _pitch, _loop, syncOnline);

		if (_audioController != null) {
			_audioController.complete += _HandleAudioCompleted;

			if (!_waitOnComplete) {
				_OnComplete();
			}
		} else {			
			_CompleteAndFinish();
		}
	}

	protected void _HandleAudioCompleted(AudioController audioSourceController) {
		// Without waitOnComplete, complete was already raised in _Start, so only finish is raised
		// here.
		if (_waitOnComplete) {
			 _OnComplete();
		}

		_OnFinish();

		// Runs after finish, so the subscription is dropped once the controller has reported.
		_CleanupAudioSourceController();
	}
}
