/*
 * Uses the base single-player HUD unchanged, with only the next-brick view.
 */
using UnityEngine;

public class SinglePlayerRaceHUD : SinglePlayerHUD
{
	public SinglePlayerRaceHUD(GameModel gameModel, Rect viewPort) : base(gameModel, viewPort)
	{

	}
}
