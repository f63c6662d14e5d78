/*
 * Declares a game mode controller that adds nothing, so all its behavior comes from
 * AbstractGameModeController.
 */
using UnityEngine;

public class GameModeEndController : AbstractGameModeController
{
    public GameModeEndController()
    {
    }
}
