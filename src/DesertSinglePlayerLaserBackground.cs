/*
 * Builds a PuzzleSinglePlayerLaserLayer as its laser layer and passes the game play controller on
 * to it.
 */
using UnityEngine;

class DesertSinglePlayerLaserBackground : DesertLaserBackground, IGamePlayControllerInjectable {
	public DesertSinglePlayerLaserBackground(ZoomableCamera zoomableCamera) : base(zoomableCamera) {
	}

    /// <summary>
    /// Casts _laserLayer, so it must be the PuzzleSinglePlayerLaserLayer created in _AddLayers.
    /// </summary>
    public void SetGamePlayController(AbstractGamePlayController gamePlayController) {
        (_laserLayer as PuzzleSinglePlayerLaserLayer).SetGamePlayController(gamePlayController);
    }

	protected override void _AddLayers() {
		_laserLayer = new PuzzleSinglePlayerLaserLayer (_camera, "BackgroundLandscapeFront", 1.0f);
		_AddLayer (_laserLayer);
	}
}
