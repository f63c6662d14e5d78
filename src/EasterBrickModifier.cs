using System.Collections.Generic;

/// <summary>
/// The spring pack's brick: grass grows on its upward edges (EASTER_GRASS_0 to _2) with now and
/// then an egg or a flower (EASTER_DECORATION_0 to _15) on its front.
/// </summary>
public class EasterBrickModifier : AbstractBrickModifier
{
	private const string _GRASS_LAYER = "GrassForeground";
	private const float _GRASS_MAX_DELAY = 0.8f;
	private const float _DECORATION_CHANCE = 0.4f;
	private const int _MAX_DECORATION_COUNT = 2;

	public EasterBrickModifier() : base(null)
	{
	}

	/// <summary>
	/// Skipped for undo bricks; each part only where the brick has its decoration container.
	/// </summary>
	public override void Apply()
	{
		if (_brick.hasGameObject && !_brick.HasModifier<UndoBrickModifier>())
		{
			if (Singleton<ResourceManager>.instance.ResourceExists(_brick.resourceId + "_EDGE_DECORATION_CONTAINER"))
			{
				List<string> grass = new List<string>();
				for (int i = 0; i < 3; i++)
				{
					grass.Add("EASTER_GRASS_" + i);
				}
				_brick.ApplyModifier(new EdgeDecorationModifier(grass, _GRASS_LAYER, 0f, _GRASS_MAX_DELAY, 0f));
			}

			if (Singleton<ResourceManager>.instance.ResourceExists(_brick.resourceId + "_FRONT_DECORATION_CONTAINER"))
			{
				List<string> decorations = new List<string>();
				for (int i = 0; i < 16; i++)
				{
					decorations.Add("EASTER_DECORATION_" + i);
				}
				_brick.ApplyModifier(new EdgeDecorationModifier(decorations, null, 0f, _GRASS_MAX_DELAY, 0f, _DECORATION_CHANCE, null, "_FRONT_DECORATION_CONTAINER", true, 15, _MAX_DECORATION_COUNT));
			}
		}

		_OnComplete();
	}

	public override AbstractBrickModifier Clone()
	{
		return new EasterBrickModifier();
	}
}
