/*
 * Endless-race line marker that reuses the finish-line camera and container names, so building it
 * replaces an existing finish-line container. It renders the Foreground layer at depth 40. It adds
 * only a LeaderboardPaceLineLayer, and SetGameModel forwards the model to layers that implement
 * IGameModelInjectable.
 */
using UnityEngine;

public class FinishLineEndlessRaceBackground : AbstractBackground, IGameModelInjectable {
    private LeaderboardPaceLineLayer _paceLineLayer;
    private ScoreLineLayer _scoreLineLayer;

    public FinishLineEndlessRaceBackground(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Foreground", BackgroundCameraNames.FINISH_LINE, BackgroundContainerNames.FINISH_LINE) {
        _camera.clearFlags = CameraClearFlags.Depth;
        _camera.depth = 40f;
    }

    public override void Update() {
        base.Update();
    }

    public void SetGameModel(GameModel gameModel) {
        foreach (BackgroundLayer item in _layers) {
            if (item is IGameModelInjectable) {
                (item as IGameModelInjectable).SetGameModel(gameModel);
            }
        }
    }

    protected override void _AddLayers() {
        _paceLineLayer = new LeaderboardPaceLineLayer("Pacer", _camera, 1f);
        _AddLayer(_paceLineLayer);
    }
}
