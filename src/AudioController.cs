using System;

/// <summary>
/// One play of a sound (effect or music track). The AudioManager advances it each frame; it
/// completes after its delay and clip length (scaled by pitch), or when stopped; a loop runs until
/// stopped.
/// </summary>
public class AudioController
{
	public event Action<AudioController> complete;

	public readonly string key;
	public readonly string type;
	public readonly float volume;
	public readonly float pitch;
	public readonly bool loop;
	public bool paused;

	private float _remaining;
	private bool _done;

	public AudioController(string key, string type, float volume, float delay, float pitch, bool loop, float length)
	{
		this.key = key;
		this.type = type;
		this.volume = volume;
		this.pitch = pitch;
		this.loop = loop;
		_remaining = delay + (pitch > 0f ? length / pitch : length);
	}

	/// <summary>
	/// True until it completes.
	/// </summary>
	public bool playing
	{
		get { return !_done; }
	}

	/// <summary>
	/// Ends the play and raises complete.
	/// </summary>
	public void Stop()
	{
		if (_done)
		{
			return;
		}
		_done = true;
		if (complete != null)
		{
			complete(this);
		}
	}

	/// <summary>
	/// Moves the play on by deltaTime seconds unless paused.
	/// </summary>
	public void Advance(float deltaTime)
	{
		if (_done || paused)
		{
			return;
		}
		_remaining -= deltaTime;
		if (_remaining <= 0f && !loop)
		{
			Stop();
		}
	}
}
