/*
 * Places the first game of an endless single-player mode in a centered viewport and stores a
 * highscore that subclasses read from the protected field.
 */
using UnityEngine;

public abstract class AbstractEndlessGameMode : AbstractSinglePlayerGameMode {

    private const int _WORLD_MARGIN = 8;

    protected float _highscore = 0;

    protected AbstractEndlessGameMode() {
    }

    public override GamePositionStruct GetGamePosition(int gameIndex, int gameCount) {
        if (gameIndex == 0) {
            return GamePositionHelper.ModifyGamePositionForRatio(new GamePositionStruct() {
                viewPort = new Rect(new Vector2((1 - GamePositionHelper.VISIBLE_SCREEN_RATIO) / 2, 0), new Vector2(GamePositionHelper.VISIBLE_SCREEN_RATIO, 1)),
                gamePosition = Vector3.zero,
                gameViewWidth = (GamePositionHelper.SCREEN_WIDTH_VISIBLE - _WORLD_MARGIN) * GamePositionHelper.VISIBLE_SCREEN_RATIO
            });
        }

        return GamePositionHelper.GetGamePosition(gameIndex, gameCount);
    }

    public void SetHighscore(float highscore) {
        _highscore = highscore;
    }
}
