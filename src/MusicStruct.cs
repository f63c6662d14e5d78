/// <summary>
/// Pairs a music resource with its playback volume.
/// </summary>
public struct MusicStruct
{
	public string resource;
	public float volume;

	
	public MusicStruct(string resourceIn, float volumeIn)
	{
		resource = resourceIn;
		volume = volumeIn;
	}
}
