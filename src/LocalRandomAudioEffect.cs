/// <summary>
/// A RandomAudioEffect with the same defaults that always passes syncOnline false, still drawing
/// name and pitch at random on each start.
/// </summary>
public class LocalRandomAudioEffect : RandomAudioEffect {
	public LocalRandomAudioEffect(string[] resourceNames, float volume = 1.0f, float delay = 0.0f, 
	                       float pitchMin = 0.95f, float pitchMax = 1.05f, bool loop = false, bool waitOnComplete = false, bool instant = true) 
	                        : base(resourceNames, volume, delay, pitchMin, pitchMax, loop, waitOnComplete, instant,false) {
	}
}
