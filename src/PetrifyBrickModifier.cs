/*
 * Turns a brick to stone, either at once or on its first collision. The brick's graphic is swapped
 * straight away to a petrified pack, which is the desert variant when the world id is 2.
 * Petrifying plays a random sound, makes the brick solid, makes an ivy brick's rigidbody static,
 * can add grass and moss edge decorations, and spawns gravel particles. SetWorldId must be called
 * before Apply for the graphic and decorations to pick the right variant.
 */
using System.Collections.Generic;
using UnityEngine;

public class PetrifyBrickModifier : AbstractBrickModifier, IWorldIdInjectable
{
	private const string _GRASS_LAYER = "GameWorldDecorations";
	
	private const float _GRASS_CHANCE = 0.5f;
	
	private const float _GRASS_MIN_DELAY = 0.5f;
	private const float _GRASS_MAX_DELAY = 0.8f;
	
	private int _worldID;
	
	private bool _instant;
	private bool _addGrass;
	
	private static Color[] _GRASS_COLORS = new Color[]
	{
		new Color((37.0f / 255.0f), (134.0f / 255.0f), (162.0f / 255.0f), 1.0f),
		new Color((27.0f / 255.0f), (128.0f / 255.0f), (134.0f / 255.0f), 1.0f),
		new Color((35.0f / 255.0f), (146.0f / 255.0f), (124.0f / 255.0f), 1.0f)
	};
	
	private static Color[] _GRASS_COLORS_DESERT = new Color[]
	{
		ColorUtil.FromHex(0x9DA247),
	};
	
	private const float _MOSS_CHANCE = 0.5f;
	
	private const float _MOSS_MIN_DELAY = 0.2f;
	private const float _MOSS_MAX_DELAY = 0.5f;
	
	/// <summary>
	/// With instantIn false, petrifying waits for a collision. With addGrass false, the grass and
	/// moss decorations are left out.
	/// </summary>
	public PetrifyBrickModifier(bool instantIn = false, bool addGrass = true) : base(null)
	{
		_instant = instantIn;
		_addGrass = addGrass;
	}
	
	public override void Cleanup()
	{
		if (_brick != null)
		{
			_brick.collisionEnter -= _HandleBrickCollided;
		}
	}
	
	public void SetWorldId(int worldID)
	{
		_worldID = worldID;
	}
	
	public override void Apply()
    {
		if (_instant)
		{
			_Petrify();
		}
		else
		{
			// The handler unsubscribes itself before petrifying, so a deferred petrify runs only
			// once.
			_brick.collisionEnter += _HandleBrickCollided;
		}

		// The graphic swap happens right away in both modes, even when petrifying is deferred to a
		// collision.
		if (_worldID == 2)
		{
			_brick.UpdateGraphic(_brick.resourceId + "_PETRIFIED_DESERT_PACK");
		}
		else
		{
			_brick.UpdateGraphic(_brick.resourceId + "_PETRIFIED_PACK");
		}

		_OnComplete();
    }
	
	public override AbstractBrickModifier Clone()
	{
		// Only the instant flag is copied. addGrass falls back to its default of true, and the
		// clone needs its world id injected again.
		return new PetrifyBrickModifier(_instant);
	}
	
	private void _Petrify()
	{
		string[] resourceNames =
		{
			"SFX_PETRIFY_1", "SFX_PETRIFY_2", "SFX_PETRIFY_3", "SFX_PETRIFY_4", "SFX_PETRIFY_5"
		};
		
		new RandomAudioEffect(resourceNames, 1.0f, 0.0f, 1.0f, 1.0f).Start();

		_brick.solid = true;
		// Operator precedence makes this HasModifier<IvyBrickModifier> OR (IvyChild AND
		// hasGameObject). Freezing the parent rigidbody keeps the petrified ivy brick from moving.
		if (_brick.HasModifier<IvyBrickModifier>() || (_brick.HasModifier<IvyChildBrickModifier>() && _brick.hasGameObject))
		{
			Rigidbody2D rigidbody2D = _brick.gameObject.GetComponentInParent<Rigidbody2D>();
			if (rigidbody2D != null)
			{
				rigidbody2D.bodyType = RigidbodyType2D.Static;
			}
		}
		
		if (_addGrass)
		{
			List<string> resources = new List<string>();
			// Builds seven grass resource names, GRASS_0 to GRASS_6.
			for (int i = 0; i < 7; i++)
			{
				resources.Add("GRASS_" + i);
			}

			if (_worldID == 2)
			{
				_brick.ApplyModifier(
					new EdgeDecorationModifier(
						resources, _GRASS_LAYER, _GRASS_CHANCE, _GRASS_MAX_DELAY,
						0.0f, 0.5f, _GRASS_COLORS_DESERT
					)
				);
			}
			else
			{
				_brick.ApplyModifier(
					new EdgeDecorationModifier(
						resources, _GRASS_LAYER, _GRASS_CHANCE, _GRASS_MAX_DELAY,
						0.0f, 0.5f, _GRASS_COLORS
					)
				);
			}

			resources.Clear();
			// Reuses the cleared list for three moss names, MOSS_0 to MOSS_2 or MOSS_DESERT_0 to
			// MOSS_DESERT_2.
			for (int i = 0; i < 3; i++)
			{
				if (_worldID == 2)
				{
					resources.Add("MOSS_DESERT_" + i);
				}
				else
				{
					resources.Add("MOSS_" + i);
				}
			}
			
			_brick.ApplyModifier(
				new EdgeDecorationModifier(
					resources, null, _MOSS_MIN_DELAY, _GRASS_CHANCE, 0.0f, 0.5f
				)
			);
		}
		
		GravelEffect.AddGravelParticle(_brick);
	}
	
	private void _HandleBrickCollided(Brick obj, Collision2D collision)
	{
		_brick.collisionEnter -= _HandleBrickCollided;
		
		_Petrify();
	}
}
