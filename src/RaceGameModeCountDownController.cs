using UnityEngine;

/// <summary>
/// Countdown of the race modes: once the count has run, the mode's music starts and play begins.
/// </summary>
public class RaceGameModeCountDownController : GameModeCountDownController
{
	private MusicStruct[] _musicResources;

	public RaceGameModeCountDownController(MusicStruct[] musicResources) : base()
	{
		_musicResources = musicResources;
	}

	protected override void _SetupEffects(GameObject message, Animator animator)
	{
		_effectRunner.AddEffect(new SetGameObjectActiveEffect(message, true));
		_effectRunner.AddEffect(new AnimationEffect(animator, "Countdown", "race", null));

		// A mode without music resources (auto build) starts play in silence.
		if (_musicResources != null)
		{
			foreach (MusicStruct music in _musicResources)
			{
				_effectRunner.AddEffect(new MusicPlayEffect(music.resource, "MUSIC", music.volume, false, 0f, true));
			}
		}

		_effectRunner.AddEffect(new DelegateEffect(_GotoPlayState));
	}
}
