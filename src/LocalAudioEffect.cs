/// <summary>
/// An AudioEffect with the same defaults that always passes syncOnline false, so playback is not
/// requested with online sync.
/// </summary>
public class LocalAudioEffect : AudioEffect {
	public LocalAudioEffect(string resourceName, float volume = 1.0f, float delay = 0.0f, 
	                       float pitch = 1.0f, bool loop = false, bool waitOnComplete = false, bool instant = true
	                        ) : base(resourceName, volume, delay, pitch, loop, waitOnComplete, instant,false) {
	}
}
