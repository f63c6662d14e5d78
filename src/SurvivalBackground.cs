/*
 * Draws the survival backdrop as stacked layers: a colour gradient, a starry sky, one cloud layer
 * and the islands, added back to front in _AddLayers. References to the gradient, sky and island
 * layers are kept so curse mode can recolour them later, which means those fields are null until
 * _AddLayers has run. Activating curse mode swaps in the curse colours and drops a star.
 * Deactivating restores the normal colours and a white island tint.
 */
using UnityEngine;

/// <summary>
/// Night sky, clouds and the two bobbing back islands of the survival world. While a curse wave
/// runs (ActivateCurseMode) the sky and islands turn to the curse colours and a star falls.
/// </summary>
public class SurvivalBackground : AbstractBackground
{
	/// <summary>
	/// The islands get a smaller multiplier than the clouds (0.3 against 0.6).
	/// </summary>
	private const float _PARALLAX_MULTIPLIER_ISLANDS = 0.3f;
	private const float _PARALLAX_MULTIPLIER_CLOUDS = 0.6f;

	/// <summary>
	/// The normal colours, given as 0–255 RGB. DeactivateCurseMode restores whatever these fields
	/// hold.
	/// </summary>
	protected Color _topColour = new Color(24f / 255f, 30f / 255f, 74f / 255f);
	protected Color _bottomColour = new Color(73f / 255f, 84f / 255f, 160f / 255f);
	protected Color _overlayColour = new Color(110f / 255f, 120f / 255f, 200f / 255f);
	private static readonly Color _CURSE_TOP_COLOUR = new Color(40f / 255f, 10f / 255f, 50f / 255f);
	private static readonly Color _CURSE_BOTTOM_COLOUR = new Color(120f / 255f, 40f / 255f, 110f / 255f);
	private static readonly Color _CURSE_OVERLAY_COLOUR = new Color(150f / 255f, 60f / 255f, 140f / 255f);
	private static readonly Color _CURSE_ISLAND_COLOUR = new Color(0.7f, 0.5f, 0.8f);

	private GradientLayer _gradientLayer;
	private StarrySkyLayer _starrySkyLayer;
	private SurvivalBackgroundIslandsLayer _islandsLayer;

	public SurvivalBackground(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Background", BackgroundCameraNames.BACKGROUND, BackgroundContainerNames.BACKGROUND)
	{
	}

	public void ActivateCurseMode()
	{
		_gradientLayer.ChangeColours(_CURSE_TOP_COLOUR, _CURSE_BOTTOM_COLOUR, _CURSE_OVERLAY_COLOUR);
		_islandsLayer.ChangeColour(_CURSE_ISLAND_COLOUR);
		// Only activation drops a star; DeactivateCurseMode does nothing to the sky layer.
		_starrySkyLayer.DropStar();
	}

	public void DeactivateCurseMode()
	{
		_gradientLayer.ChangeColours(_topColour, _bottomColour, _overlayColour);
		// White is the island colour used outside curse mode.
		_islandsLayer.ChangeColour(Color.white);
	}

	protected override void _AddLayers()
	{
		// The casts rely on _AddLayer returning the same layer object it was given.
		_gradientLayer = (GradientLayer)_AddLayer(new GradientLayer(_camera, _topColour, _bottomColour, _overlayColour));
		_starrySkyLayer = (StarrySkyLayer)_AddLayer(new StarrySkyLayer(_camera, "BackgroundClouds"));
		string[] cloudNames = {"LWS_CLOUD1", "LWS_CLOUD2", "LWS_CLOUD3", "LWS_CLOUD4", "LWS_CLOUD5"};
		// The cloud layer is not stored because curse mode never recolours it.
		_AddLayer(new CloudLayer(cloudNames, 0.4f, 0.5f, 0.5f, 2f, _camera, "Clouds1", _PARALLAX_MULTIPLIER_CLOUDS, Color.white));
		_islandsLayer = (SurvivalBackgroundIslandsLayer)_AddLayer(new SurvivalBackgroundIslandsLayer(_camera, "BackgroundLandscape", _PARALLAX_MULTIPLIER_ISLANDS));
	}
}
