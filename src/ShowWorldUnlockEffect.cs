/*
 * Runs a two-step effect on a level display: it scrolls to a world, and once that move finishes it
 * plays the world's unlock animation, then completes when that animation reports it is done.
 */
using UnityEngine;

public class ShowWorldUnlockEffect : AbstractEffect
{
	private LevelDisplay _levelDisplay;
	private WorldModel _world;

	public ShowWorldUnlockEffect(LevelDisplay levelDisplay, WorldModel world) : base(false)
	{
		_levelDisplay = levelDisplay;
		_world = world;
	}

	protected override void _Cleanup()
	{
		// Both handlers are removed because cleanup can come during either step, while only one of
		// them is subscribed at a time.
		if(_levelDisplay != null)
		{
			_levelDisplay.worldMoveComplete -= _HandleAnimationComplete;
			_levelDisplay.worldUnlockComplete -= _HandleWorldUnlockComplete;
		}
		base._Cleanup();
	}

	protected override void _Start()
	{
		_levelDisplay.worldMoveComplete += _HandleAnimationComplete;
		_levelDisplay.GoToWorld(_world);
	}

	private void _HandleAnimationComplete()
	{
		_levelDisplay.worldMoveComplete -= _HandleAnimationComplete;
		_levelDisplay.worldUnlockComplete += _HandleWorldUnlockComplete;
		_levelDisplay.UnlockWorld(_world);
	}

	private void _HandleWorldUnlockComplete()
	{
		_levelDisplay.worldUnlockComplete -= _HandleWorldUnlockComplete;
		_CompleteAndFinish();
	}
}
