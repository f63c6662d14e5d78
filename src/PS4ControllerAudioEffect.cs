/// <summary>
/// Plays a sound through the injected user's controller via PlaySfxOnPS4Controller with no delay,
/// and follows the returned controller like AudioEffect. Without a user, or when no controller
/// comes back, it completes and finishes at once.
/// </summary>
public class PS4ControllerAudioEffect : AudioEffect, IUserInjectable {
    IUser _user;

    public PS4ControllerAudioEffect(string resourceName, float volume = 1.0f,
                             float pitch = 1.0f, bool loop = false, bool waitOnComplete = false, bool instant = true, bool syncOnlineIn = true) : base(resourceName, volume, 0, pitch, loop, waitOnComplete, instant, syncOnlineIn) {
    }

    public override string ToString() {
        return string.Format("[PS4ControllerAudioEffect({0})]", _resourceName);
    }

    public void SetUser(IUser user) {
        _user = user;
    }
    
    public override AbstractEffect Clone() {
        // The user is not copied, so a clone needs SetUser again, and syncOnline is passed as true
        // whatever this instance holds.
        return new PS4ControllerAudioEffect(_resourceName, _volume, _pitch, _loop, _waitOnComplete, instant, true);
    }

    protected override void _Start() {
        if (_user != null) {
            _audioController = MonoBehaviourSingleton<AudioManager>.instance.PlaySfxOnPS4Controller(_user, _resourceName, _volume,
                                                                         _pitch, _loop, syncOnline);
        }
        if (_audioController != null) {
			_audioController.complete += _HandleAudioCompleted;

            if(!_waitOnComplete) {
                _OnComplete();
            }
		} else {
            _CompleteAndFinish();
        }
    }
}
