using UnityEngine;

/// <summary>
/// A piece of a board's scenery placed in its game world.
/// </summary>
public class Scenery : WorldObject
{
	public Scenery(GameObject startParent = null) : base(startParent)
	{
	}
}
