/*
 * Dresses a brick in grass and moss by applying two edge-decoration modifiers to it, both on the
 * "GrassForeground" layer and both using this modifier's start delay. Grass parts come from four
 * large grass resources and moss parts from six moss resources. Each grass part that starts
 * animating plays a random grass-growing sound. Cleanup only detaches that sound handler.
 */
using System.Collections.Generic;

public class GrassyBrickModifier : AbstractBrickModifier, INetworkBrickModifier
{
    private const float _GRASS_MIN_DELAY = 0.5f;
    private const float _GRASS_MAX_DELAY = 0.8f;
    private const float _MOSS_CHANCE = 0.5f;
    private const float _MOSS_MIN_DELAY = 0.2f;
    private const float _MOSS_MAX_DELAY = 0.5f;
    private const string _GRASS_FOREGROUND_LAYER = "GrassForeground";

    private float _delay;
    private EdgeDecorationModifier _grassEdgeDecorator;

    public GrassyBrickModifier() : base(null)
    {
        _delay = 0;
    }

    /// <summary>
    /// The delay is handed to both decorators, staggering when the grass and moss start to appear.
    /// </summary>
    public GrassyBrickModifier(float delay) : base(null)
    {
        _delay = delay;
    }

    public override void Cleanup()
    {
        if (_grassEdgeDecorator != null)
        {
            _grassEdgeDecorator.decorationPartAnimationStart -= _HandleDecorationPartAnimationStart;
        }
    }

    public override void Apply()
    {
        _AddGrass(_brick);
        _OnComplete();
    }

    public override AbstractBrickModifier Clone()
    {
        return new GrassyBrickModifier(_delay);
    }

    
    private void _AddGrass(Brick brick)
    {
        // A brick with no game object gets no decorators; Apply still completes.
        if (brick == null || !brick.hasGameObject) {
            return;
        }
		List<string> partResourceIds = new List<string>();
		for (int i = 0; i < 4; i++) {
			partResourceIds.Add("GRASS_LARGE_" + i);
		}

        // The grass call passes 0.5 and 1 in the slots the moss call fills with its minimum delay
        // and `_MOSS_CHANCE`.
        _grassEdgeDecorator = new EdgeDecorationModifier(partResourceIds, _GRASS_FOREGROUND_LAYER, 0.5f, _GRASS_MAX_DELAY, _delay, 1f);
        _grassEdgeDecorator.decorationPartAnimationStart += _HandleDecorationPartAnimationStart;
        brick.ApplyModifier(_grassEdgeDecorator);

		partResourceIds.Clear();
		// Reuses the cleared list for MOSS_3 through MOSS_8, six parts.
		for (int j = 3; j < 9; j++) {
			partResourceIds.Add("MOSS_" + j);
		}
        brick.ApplyModifier(new EdgeDecorationModifier(partResourceIds, _GRASS_FOREGROUND_LAYER, _MOSS_MIN_DELAY, _MOSS_MAX_DELAY, _delay, _MOSS_CHANCE));
    }

    private void _HandleDecorationPartAnimationStart()
    {
        new RandomAudioEffect(new[] 
		{
			"SFX_GRAS_GROW_1",
			"SFX_GRAS_GROW_2",
			"SFX_GRAS_GROW_3",
			"SFX_GRAS_GROW_4"
		}).Start();
    }
}
