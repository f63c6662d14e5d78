/*
 * Builds a perspective camera holding a single cloud layer and hands the game model to any of its
 * layers that accept one.
 */
using UnityEngine;

public class PerspectiveCloudsBackground : AbstractBackground, IGameModelInjectable
{
    public PerspectiveCloudsBackground(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Background", "BackgroundPerspectiveCamera", "BackgroundPerspectiveContainer")
    {
        _camera.depth = 2;
        // Depth 2 with no clearing draws over whatever the depth-1 gradient camera left, without
        // wiping its colour or depth.
        _camera.clearFlags = CameraClearFlags.Nothing;
        _camera.orthographic = false;
        _camera.farClipPlane = 100;
        _container.transform.position = new Vector3(0, 0, 400);
    }

    public void SetGameModel(GameModel gameModel)
    {
        // Layers that do not implement the injection interface are skipped.
        foreach (var backgroundLayer in _layers)
        {
            if (backgroundLayer is IGameModelInjectable)
            {
                (backgroundLayer as IGameModelInjectable).SetGameModel(gameModel);
            }
        }
    }

    //======================================================================

    protected override void _AddLayers()
    {
        _AddLayer(new PerspectiveCloudsLayer("BackgroundClouds"));
    }
}
