using UnityEngine;

/// <summary>
/// Splashes once when the brick drops into the water: the splash particle appears where the
/// brick crosses the water line (the water height of its game world).
/// </summary>
public class BrickSplash : AbstractBrickEffect
{
	private bool _splashed;

	public override void Update()
	{
		if (_splashed || !_hasBrick || !_brick.hasGameObject || _brick.y > AutoBuildGameMode.WATER_HEIGHT)
		{
			return;
		}

		_splashed = true;
		Vector3 position = new Vector3(_brick.x, AutoBuildGameMode.WATER_HEIGHT);
		if (_brick.gameWorldTransform != null)
		{
			position = _brick.gameWorldTransform.TransformPoint(position);
		}
		// Not the effect's skin: the splash outlives the brick, which the water takes at once.
		GameObject splash = Singleton<ResourceManager>.instance.InstantiateByName("SPLASH_PARTICLE", position);
		WBTools.SetLayerRecursively(splash, _brick.layer, WBTools.LayerType.ANY);
	}
}
