using System.Collections.Generic;

/// <summary>
/// The Christmas pack's brick: snow settles on its upward edges (SNOW_0 to SNOW_2).
/// </summary>
public class ChristmasBrickModifier : AbstractBrickModifier
{
	private const float _SNOW_MAX_DELAY = 0.3f;

	public ChristmasBrickModifier() : base(null)
	{
	}

	/// <summary>
	/// Skipped for undo bricks and for bricks with no edge decoration container.
	/// </summary>
	public override void Apply()
	{
		if (_brick.hasGameObject && !_brick.HasModifier<UndoBrickModifier>() && Singleton<ResourceManager>.instance.ResourceExists(_brick.resourceId + "_EDGE_DECORATION_CONTAINER"))
		{
			List<string> snow = new List<string>();
			for (int i = 0; i < 3; i++)
			{
				snow.Add("SNOW_" + i);
			}
			_brick.ApplyModifier(new EdgeDecorationModifier(snow, null, 0f, _SNOW_MAX_DELAY, 0f));
		}

		_OnComplete();
	}

	public override AbstractBrickModifier Clone()
	{
		return new ChristmasBrickModifier();
	}
}
