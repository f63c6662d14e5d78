using UnityEngine;

/// <summary>
/// The survival background of the pro modes: the same layers over a darker sky.
/// </summary>
public class SurvivalProBackground : SurvivalBackground
{
	public SurvivalProBackground(ZoomableCamera zoomableCamera) : base(zoomableCamera)
	{
	}

	protected override void _AddLayers()
	{
		// The base constructor runs this, so the darker colours are set before the layers are made.
		_topColour = new Color(10f / 255f, 12f / 255f, 40f / 255f);
		_bottomColour = new Color(45f / 255f, 50f / 255f, 110f / 255f);
		base._AddLayers();
	}
}
