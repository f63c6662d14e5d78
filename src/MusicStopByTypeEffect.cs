/// <summary>
/// Stops music of the given type when an AudioManager exists, and completes and finishes either
/// way, so a missing manager never leaves the effect waiting.
/// </summary>
public class MusicStopByTypeEffect : AbstractEffect {
	private string _type;

	public MusicStopByTypeEffect(string type, bool instantIn = true) : base(instantIn) {
		_type = type;
	}

	
	protected override void _Start() {
		if(MonoBehaviourSingleton<AudioManager>.exists) {
			MonoBehaviourSingleton<AudioManager>.instance.StopMusicByType(_type);
		}
		
		_CompleteAndFinish();
	}

	public override AbstractEffect Clone () {
		return new MusicStopByTypeEffect(_type, instant);
	}
}
