using System.Collections.Generic;

/// <summary>
/// Keeps a sound key from overlapping itself: while one play of the key runs, another is refused.
/// </summary>
public class ConcurrentAudioRule
{
	public readonly string key;

	public ConcurrentAudioRule(string key)
	{
		this.key = key;
	}

	/// <summary>
	/// Whether the key may start now, given the sounds playing.
	/// </summary>
	public bool Allows(IEnumerable<AudioController> playing)
	{
		foreach (AudioController controller in playing)
		{
			if (controller.playing && controller.key == key)
			{
				return false;
			}
		}
		return true;
	}
}
