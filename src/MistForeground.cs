using UnityEngine;

/// <summary>
/// The survival foreground with a band of cursed mist across the bottom of the view.
/// </summary>
public class MistForeground : SurvivalForeground
{
	private static readonly Color _MIST_COLOUR = new Color(0.55f, 0.35f, 0.65f, 0.8f);
	private const float _MIST_HEIGHT = 0.15f;

	public MistForeground(ZoomableCamera zoomableCamera) : base(zoomableCamera)
	{
	}

	protected override void _AddLayers()
	{
		base._AddLayers();
		MistLayer mistLayer = (MistLayer)_AddLayer(new MistLayer("BackgroundLandscapeFront", 1f, _MIST_COLOUR));
		Vector3 bottomLeft = _camera.ViewportToWorldPoint(Vector3.zero);
		Vector3 topRight = _camera.ViewportToWorldPoint(new Vector3(1f, _MIST_HEIGHT, 0f));
		mistLayer.UpdateSizeAndPosition(bottomLeft, topRight);
	}
}
