using UnityEngine;

/// <summary>
/// Scenery shaped as a tower, such as the rival's tower a single-player race moves in.
/// </summary>
public class TowerScenery : Scenery
{
	public TowerScenery(GameObject startParent = null) : base(startParent)
	{
	}
}
