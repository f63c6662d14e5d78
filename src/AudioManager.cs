using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Plays sound effects and music tracks by resource key and keeps their state: what plays, the
/// user volumes and mutes, the music volume and its tween, the overlap rules. Music tracks have a
/// type ("MUSIC", "AMBIENT" or none); "AMBIENT" tracks go on the ambient channel.
/// </summary>
public class AudioManager : MonoBehaviourSingleton<AudioManager>
{
	public const string AMBIENT = "AMBIENT";

	/// <summary>
	/// Raised for each effect played with online sync: key, volume, delay, pitch.
	/// </summary>
	public event Action<string, float, float, float> playSfx;

	public float musicVolume = 1f;
	public float musicUserVolume = 1f;
	public float sfxUserVolume = 1f;
	public float ambientUserVolume = 1f;
	public bool musicMuted;
	public bool ambientMuted;
	public bool sfxMuted;
	public bool ps4SfxMuted;

	private List<AudioController> _sfx = new List<AudioController>();
	private List<AudioController> _music = new List<AudioController>();
	private Dictionary<string, ConcurrentAudioRule> _rules = new Dictionary<string, ConcurrentAudioRule>();
	private Tweener _musicVolumeTween;

	/// <summary>
	/// Whether a track other than an ambient one plays.
	/// </summary>
	public bool musicPlaying
	{
		get { return _music.Exists(track => track.type != AMBIENT); }
	}

	public void AddAudioRule(ConcurrentAudioRule rule)
	{
		_rules[rule.key] = rule;
	}

	/// <summary>
	/// Plays an effect; null when the key is unknown, muted, or refused by its overlap rule.
	/// </summary>
	public AudioController PlaySfx(string key, float volume = 1f, float delay = 0f, float pitch = 1f, bool loop = false, bool syncOnline = false)
	{
		if (syncOnline && playSfx != null)
		{
			playSfx(key, volume, delay, pitch);
		}
		if (sfxMuted)
		{
			return null;
		}
		return _PlaySfx(key, volume * sfxUserVolume, delay, pitch, loop);
	}

	/// <summary>
	/// Plays an effect on the user's controller speaker; null when that channel is muted.
	/// </summary>
	public AudioController PlaySfxOnPS4Controller(IUser user, string key, float volume = 1f, float pitch = 1f, bool loop = false, bool syncOnline = false)
	{
		if (syncOnline && playSfx != null)
		{
			playSfx(key, volume, 0f, pitch);
		}
		if (ps4SfxMuted)
		{
			return null;
		}
		return _PlaySfx(key, volume * sfxUserVolume, 0f, pitch, loop);
	}

	public void PauseAllSfx()
	{
		_sfx.ForEach(sfx => sfx.paused = true);
	}

	public void ResumeAllSfx()
	{
		_sfx.ForEach(sfx => sfx.paused = false);
	}

	public void StopAllSfx()
	{
		_StopAll(_sfx, null);
	}

	/// <summary>
	/// Starts a music track (or a stinger, with no type); nothing for an unknown key or one already playing.
	/// </summary>
	public void PlayMusic(string key, float volume = 1f, string type = null, float delay = 0f, bool loop = true)
	{
		AudioController track = _music.Exists(playing => playing.key == key) ? null : _Create(key, type, volume, delay, 1f, loop);
		if (track != null)
		{
			_music.Add(track);
		}
	}

	/// <summary>
	/// Stops the tracks of a key, or every track for null.
	/// </summary>
	public void StopMusic(string key = null)
	{
		_StopAll(_music, track => key == null || track.key == key);
	}

	public void StopMusicByType(string type)
	{
		_StopAll(_music, track => track.type == type);
	}

	/// <summary>
	/// Tweens musicVolume to target over duration seconds of real time, replacing a running tween.
	/// </summary>
	public void TweenMusicVolume(float target, float duration)
	{
		KillMusicVolumeTween();
		_musicVolumeTween = DOTween.To(() => musicVolume, x => musicVolume = x, target, duration).SetUpdate(true);
	}

	public void KillMusicVolumeTween()
	{
		if (_musicVolumeTween != null && _musicVolumeTween.IsActive())
		{
			_musicVolumeTween.Kill();
		}
		_musicVolumeTween = null;
	}

	public void PauseMusicVolumeTween()
	{
		if (_musicVolumeTween != null && _musicVolumeTween.IsActive())
		{
			_musicVolumeTween.timeScale = 0f;
		}
	}

	public void UnpauseMusicVolumeTween()
	{
		if (_musicVolumeTween != null && _musicVolumeTween.IsActive())
		{
			_musicVolumeTween.timeScale = 1f;
		}
	}

	void Update()
	{
		_Advance(_sfx);
		_Advance(_music);
	}

	private AudioController _PlaySfx(string key, float volume, float delay, float pitch, bool loop)
	{
		ConcurrentAudioRule rule;
		if (_rules.TryGetValue(key, out rule) && !rule.Allows(_sfx))
		{
			return null;
		}
		AudioController sfx = _Create(key, null, volume, delay, pitch, loop);
		if (sfx != null)
		{
			_sfx.Add(sfx);
		}
		return sfx;
	}

	private AudioController _Create(string key, string type, float volume, float delay, float pitch, bool loop)
	{
		if (!ResourceManager.instance.ResourceExists(key))
		{
			return null;
		}
		AudioClip clip = ResourceManager.instance.GetRawByName(key) as AudioClip;
		return new AudioController(key, type, volume, delay, pitch, loop, clip != null ? clip.length : 0f);
	}

	private void _Advance(List<AudioController> controllers)
	{
		foreach (AudioController controller in controllers.ToArray())
		{
			controller.Advance(Time.unscaledDeltaTime);
		}
		controllers.RemoveAll(controller => !controller.playing);
	}

	private void _StopAll(List<AudioController> controllers, Predicate<AudioController> match)
	{
		foreach (AudioController controller in controllers.ToArray())
		{
			if (match == null || match(controller))
			{
				controller.Stop();
			}
		}
		controllers.RemoveAll(controller => !controller.playing);
	}
}
