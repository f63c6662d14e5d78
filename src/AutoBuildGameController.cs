/*
 * Runs the local game with its GAME state replaced by an AutoBuildGamePlayController driven by the
 * given AI behaviour, and skips player stats setup.
 */
using UnityEngine;
using System.Collections.Generic;

public class AutoBuildGameController: LocalGameController
{
	private AbstractAIBehavior _aiBehavior;

	public AutoBuildGameController(string id, AbstractAIBehavior aiBehavior, string gameType = null)
		: base(id, gameType)
	{
		this._aiBehavior = aiBehavior;
	}

	protected override void _Init()
	{
		if(this.customStateControllers == null)
		{
			this.customStateControllers = new Dictionary<string, AbstractStateController>();
		}

		// Dictionary.Add throws if a GAME entry was already supplied.
		this.customStateControllers.Add("GAME", new AutoBuildGamePlayController(this._aiBehavior));
		base._Init();
	}

	protected override void _InitPlayerStats(int numPlayers)
	{
	}
}
