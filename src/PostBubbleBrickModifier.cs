/*
 * Counts a brick as a stabilized bubble once it has stayed stable for one unbroken second. Time
 * adds up while the brick is stable and resets to zero when it isn't. On reaching the threshold
 * the bubblesStabilized stat goes up once and the modifier removes itself. SetGameStats must be
 * called first.
 */
using UnityEngine;

public class PostBubbleBrickModifier : AbstractBrickModifier, IGameStatsInjectable
{
	private const float _STABLE_TIME = 1.0f;
	
	private GameStats _gameStats;
	private float _timeStable;
	private bool _applied;
	
	public PostBubbleBrickModifier() : base(null)
	{
	}
	
	public override void Apply()
	{
		_timeStable = 0.0f;
	}
	
	public override void Update()
	{
		base.Update();
		
		if (_brick != null && _brick.stable)
		{
			_timeStable += Time.deltaTime;

			if (!_applied && _timeStable >= _STABLE_TIME)
			{
				_applied = true;
				_gameStats.bubblesStabilized.value++;
				Debug.Log("_gameStats.bubblesStabilized.value++ " + _brick.resourceId + " " + Time.time);
				_brick.RemoveModifier(this);
			}
		}
		else
		{
			_timeStable = 0.0f;
		}
	}
	
	public void SetGameStats(GameStats gameStats)
	{
		_gameStats = gameStats;
	}
	
	public override AbstractBrickModifier Clone()
	{
		return new PostBubbleBrickModifier();
	}
}
