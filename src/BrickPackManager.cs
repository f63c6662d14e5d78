using System.Collections.Generic;

/// <summary>
/// The brick packs a player can choose, in the order they were added, and the behaviour each pack
/// gives its bricks.
/// </summary>
public class BrickPackManager : Singleton<BrickPackManager>
{
	private Dictionary<string, BrickPackBehaviour> _behaviours = new Dictionary<string, BrickPackBehaviour>();

	public List<string> availableBrickPacks { get; private set; }

	public BrickPackManager()
	{
		availableBrickPacks = new List<string>();
	}

	/// <summary>
	/// A pack already available is not added twice.
	/// </summary>
	public void AddBrickPack(string id)
	{
		if (!availableBrickPacks.Contains(id))
		{
			availableBrickPacks.Add(id);
		}
	}

	public void RegisterBrickPackBehaviour(string id, BrickPackBehaviour behaviour)
	{
		_behaviours[id] = behaviour;
	}
}
