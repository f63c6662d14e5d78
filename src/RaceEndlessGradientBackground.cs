/*
 * Draws only the endless-mode sky gradient, on the Default sorting layer with camera depth 1, the
 * lowest depth set among these backgrounds, so the others render over it.
 */
using UnityEngine;

public class RaceEndlessGradientBackground : AbstractBackground
{
    public RaceEndlessGradientBackground(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Default", "BackgroundGradientCamera", "BackgroundGradientContainer")
    {
        _camera.depth = 1;
    }

    protected override void _AddLayers()
    {
        _AddLayer(new GradientLayer(_camera, new Color(228f/255f, 56f/255f, 89f/255f), new Color(253f/255f, 155f/255f, 90f/255f), new Color(237f/255f, 164f/255f, 105f/255f)));
    }
}
