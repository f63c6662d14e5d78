/// <summary>
/// A speech line to play: its audio key, volume and pitch.
/// </summary>
public struct SpeechAudioStruct
{
	public string resource;
	public float volume;
	public float pitch;

	public SpeechAudioStruct(string resource, float volume, float pitch)
	{
		this.resource = resource;
		this.volume = volume;
		this.pitch = pitch;
	}
}
