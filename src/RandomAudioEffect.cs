/*
 * Draws a resource name and a pitch at random on each start, then plays them as a normal
 * AudioEffect. The null name and pitch 1 given to the base are overwritten in _Start before
 * playback.
 */
using UnityEngine;

public class RandomAudioEffect : AudioEffect {
	protected string[] _resourceNames;
	protected float _pitchMin;
	protected float _pitchMax;

	public RandomAudioEffect(string[] resourceNames, float volume = 1.0f, float delay = 0.0f, 
	                       float pitchMin = 0.95f, float pitchMax = 1.05f,bool loop = false, bool waitOnComplete = false, bool instant = true, bool syncOnlineIn = true) : 
	                       		base(null, volume, delay, 1.0f, loop, waitOnComplete, instant, syncOnlineIn) {
		_resourceNames = resourceNames;
		_pitchMin = pitchMin;
		_pitchMax = pitchMax;
	}

	public override string ToString() {
		// Cast to object so the array is a single format argument rather than being spread over
		// params.
		return string.Format("[RandomAudioEffect({0})]", (object)_resourceNames);
	}

	public override AbstractEffect Clone() {
		return new RandomAudioEffect(_resourceNames, _volume, _delay, _pitchMin, _pitchMax, _loop, _waitOnComplete, instant, syncOnline);
	}

	protected override void _Start() {
		// The integer max is exclusive, so the index is 0 to Length - 1, and an empty array throws
		// here.
		_resourceName = _resourceNames[Random.Range(0, _resourceNames.Length)];
		_pitch = Random.Range(_pitchMin, _pitchMax);

		base._Start();
	}
}
