/*
 * Each update publishes the tower's width and sets the falling brick's horizontal move limit from
 * it.
 */
using UnityEngine;

public class PuzzleLocalGamePlayController : LocalGamePlayController {
    private const int _MIN_MOVE_LIMIT = 7;
    private const float _EXTENT_MARGIN = 1.5f;

    public PuzzleLocalGamePlayController() : base(false) {}

    protected override void _Update() {
		base._Update();

		Rect towerRect = new Rect();
        _tower.GetTowerRect(out towerRect, float.MaxValue, true);

        // Width is twice the larger side, so the tower is treated as centred on x = 0. Example:
        // xMin -4 and xMax 6 give width 12 and a limit of max(7, 7.5) = 7.5.
        float towerExtent = Mathf.Max(Mathf.Abs(towerRect.xMin), Mathf.Abs(towerRect.xMax));
        float towerWidth = towerExtent * 2.0f;

        _gameData.towerWidth.value = towerWidth;

        if (_brickControl != null) {
            _brickControl.SetBrickHorizontalMoveLimit(Mathf.Max(_MIN_MOVE_LIMIT, towerExtent + _EXTENT_MARGIN));
        }
	}
}
