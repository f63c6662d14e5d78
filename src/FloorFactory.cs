using UnityEngine;

/// <summary>
/// Makes the floor a board's tower stands on, from one floor resource of a given height.
/// </summary>
public class FloorFactory
{
	public string resourceName { get; private set; }

	/// <summary>
	/// How far the floor reaches below the tower's base; cameras keep it in view.
	/// </summary>
	public float height { get; private set; }

	public FloorFactory(string resourceNameIn, float heightIn)
	{
		resourceName = resourceNameIn;
		height = heightIn;
	}

	public virtual Floor CreateFloor(GameObject startParent)
	{
		return new Floor(startParent);
	}
}
