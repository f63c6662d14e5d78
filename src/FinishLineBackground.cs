/*
 * Finish line rendered by its own camera on the FinishLine layer at depth 5. RemoveFinishLine and
 * CutFinishLine forward to the single FinishLineLayer.
 */
using UnityEngine;

public class FinishLineBackground : AbstractBackground, IGameModelInjectable {
    private FinishLineLayer _finishLineLayer;

    public FinishLineBackground(ZoomableCamera zoomableCamera) : base(zoomableCamera, "FinishLine", BackgroundCameraNames.FINISH_LINE, BackgroundContainerNames.FINISH_LINE) {
        _camera.clearFlags = CameraClearFlags.Depth;
        _camera.depth = 5f;
    }

    public override void Update() {
        base.Update();
    }

    public void SetGameModel(GameModel gameModel) {
        // Passes the model to each layer that implements IGameModelInjectable, in insertion order,
        // and skips the rest.
        foreach (BackgroundLayer item in _layers) {
            if (item is IGameModelInjectable) {
                (item as IGameModelInjectable).SetGameModel(gameModel);
            }
        }
    }

    public void RemoveFinishLine() {
        _finishLineLayer.RemoveFinishLine();
    }

    public void CutFinishLine() {
        _finishLineLayer.CutFinishLine();
    }

    protected override void _AddLayers() {
        _finishLineLayer = new FinishLineLayer("Default", _camera, 1f);
        _AddLayer(_finishLineLayer);
    }
}
