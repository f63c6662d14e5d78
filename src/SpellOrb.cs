using UnityEngine;

/// <summary>
/// An orb carrying a spell through the game world.
/// </summary>
public class SpellOrb : AbstractFlyingObject
{
	public SpellOrb(GameObject startParent = null) : base(startParent)
	{
	}
}
