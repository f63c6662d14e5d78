/// <summary>
/// Sets the AudioManager's music volume to MUSIC_VOLUME and asks it to play the named music with
/// the given type, volume, delay and loop. It then completes and finishes without waiting for
/// playback.
/// </summary>
public class MusicPlayEffect : AbstractEffect {
	public const float MUSIC_VOLUME = 1f;
	public const float AMBIENT_VOLUME = 1f;

	private string _resourceName;
	private string _type;
	private float _volume;
	private float _delay;
	private bool _loop;

	/// <summary>
	/// Defaults to instant, no delay and looping.
	/// </summary>
	public MusicPlayEffect(string resourceName, string typeIn = null, float volumeIn = 1, bool instantIn = true, float delayIn = 0, bool loop = true) : base(instantIn) {
		_resourceName = resourceName;
		_type = typeIn;
		_volume = volumeIn;
		_delay = delayIn;
		_loop = loop;
	}

	protected override void _Start() {
		MonoBehaviourSingleton<AudioManager>.instance.musicVolume = MUSIC_VOLUME;
		MonoBehaviourSingleton<AudioManager>.instance.PlayMusic(_resourceName, _volume, _type, _delay, _loop);
		
		_CompleteAndFinish();
	}
	
	public override AbstractEffect Clone() {
		return new MusicPlayEffect(_resourceName, _type, _volume, instant, _delay, _loop);
	}
}
