/// <summary>
/// Stops music through the AudioManager, passing the name, which may be null. It completes and
/// finishes in the same call, even when no manager exists.
/// </summary>
public class MusicStopEffect : AbstractEffect {
	private string _audioName;

	public MusicStopEffect(string audioName = null, bool instantIn = true) : base(instantIn) {
		_audioName = audioName;
	}

	
	protected override void _Start() {
		if(MonoBehaviourSingleton<AudioManager>.exists) {
			MonoBehaviourSingleton<AudioManager>.instance.StopMusic(_audioName);
		}
		
		_CompleteAndFinish();
	}

	public override AbstractEffect Clone () {
		return new MusicStopEffect(_audioName, instant);
	}
}
