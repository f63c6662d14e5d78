/*
 * Adds a time limit to single-player play: each update takes the frame time away from the
 * time-left model while no countdown is running, and fails the run once the value reaches zero or
 * below.
 */
using UnityEngine;

public class SinglePlayerTimeGameModePlayController : SinglePlayerGameModePlayController
{
	protected DataModelFloat _timeLeftModel;

	public SinglePlayerTimeGameModePlayController (DataModelFloat highestTowerModel, DataModelFloat lowestTowerModel, DataModelFloat timeModel, DataModelFloat timeLeftModel) : base (timeModel, highestTowerModel, lowestTowerModel)
	{
		_timeLeftModel = timeLeftModel;
	}

	public override void UpdateController()
	{
		base.UpdateController();

		if (_countingDown == false)
		{
			_timeLeftModel.value -= Time.deltaTime;
		}

		// Checked on every update, including during the countdown, so a time-left value that
		// starts at zero or below fails immediately.
		if (_timeLeftModel.value <= 0)
		{
			_OnFail();
		}
	}
}
