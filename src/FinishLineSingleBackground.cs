/*
 * Single-player finish line on the FinishLine layer at depth 5, holding a finish-line layer and a
 * pace-line layer. SetGameModel forwards the model to whichever layers implement
 * IGameModelInjectable. AnimateIn, RemoveFinishLine and CutFinishLine go to the finish line, and
 * RemovePaceLine goes to the pace line.
 */
using UnityEngine;

public class FinishLineSingleBackground : AbstractBackground, IGameModelInjectable {
    private FinishLineLayerSingle _finishLineLayer;
    private PaceLineLayer _paceLineLayer;

    public FinishLineSingleBackground(ZoomableCamera zoomableCamera) : base(zoomableCamera, "FinishLine", BackgroundCameraNames.FINISH_LINE, BackgroundContainerNames.FINISH_LINE) {
        _camera.clearFlags = CameraClearFlags.Depth;
        _camera.depth = 5f;
    }

    public void AnimateIn(bool instant = false) {
        _finishLineLayer.AnimateIn(instant);
    }

    public void SetGameModel(GameModel gameModel) {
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

    public void RemovePaceLine() {
        _paceLineLayer.RemovePaceLine();
    }

    protected override void _AddLayers() {
        // Both layers are created inside the base constructor, so the forwarding methods work
        // right after construction.
        _finishLineLayer = new FinishLineLayerSingle("Default", _camera, 1f);
        _AddLayer(_finishLineLayer);

        _paceLineLayer = new PaceLineLayer("Default", _camera, 1f);
        _AddLayer(_paceLineLayer);
    }
}
