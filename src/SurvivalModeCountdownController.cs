/*
 * Adds survival music around the standard countdown: the ghost ambience is queued before the base
 * effects and the survival music track after them.
 */
using UnityEngine;

public class SurvivalModeCountdownController : GameModeCountDownController
{
	public SurvivalModeCountdownController() {}

	protected override void _SetupEffects(GameObject message, Animator animator)
	{
		_effectRunner.AddEffect( new MusicPlayEffect("AMBIENCE_GHOSTS", "AMBIENT", 1F, false, 0F, true) );
		
		base._SetupEffects(message, animator);

		_effectRunner.AddEffect( new MusicPlayEffect("MUSIC_SURVIVAL", "MUSIC", 1F, false, 0F, true) );
	}
}
