// Stand-in for the engine's audio source: values are kept and a clip "plays" for its length; no sound is made.
// Not the real engine.
namespace UnityEngine
{
	/// <summary>Plays a clip (silently): isPlaying holds for the clip's length at the pitch, or until stopped when looping.</summary>
	public class AudioSource : Behaviour
	{
		float? _startedAt;
		float _pausedAt = -1f;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;

		static float _Now() { return Time.unscaledTime; }
		float _Elapsed() { return _startedAt.HasValue ? (_pausedAt >= 0f ? _pausedAt : _Now()) - _startedAt.Value : 0f; }

		public float time
		{
			get { return clip == null ? 0f : loop ? (_Elapsed() * pitch) % Mathf.Max(clip.length, 1e-4f) : Mathf.Min(_Elapsed() * pitch, clip.length); }
			set { _startedAt = _Now() - value / Mathf.Max(pitch, 1e-4f); }
		}
		public bool isPlaying
		{
			get { return _startedAt.HasValue && _pausedAt < 0f && clip != null && (loop || _Elapsed() * Mathf.Abs(pitch) < clip.length); }
		}
		public void Play() { _startedAt = _Now(); _pausedAt = -1f; }
		public void Stop() { _startedAt = null; _pausedAt = -1f; }
		public void Pause() { if (_startedAt.HasValue && _pausedAt < 0f) _pausedAt = _Now(); }
		public void UnPause() { if (_pausedAt >= 0f) { _startedAt += _Now() - _pausedAt; _pausedAt = -1f; } }
	}
}
