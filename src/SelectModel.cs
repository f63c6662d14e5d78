using UnityEngine;

/**
 * Simple select type
 */
public class SelectModel
{
	/// <summary>
	/// Id and name are set only through the constructor.
	/// </summary>
	public string id { get; private set; } // Id to be used behind-the-scenes
	public string name { get; private set; } // Readable name for the player
	public string resourceName { get; private set; } // Prefab name, if any
	
	// Constructor
	public SelectModel(string idIn, string nameIn, string resourceNameIn = null)
	{
		id = idIn;
		name = nameIn;
		resourceName = resourceNameIn;
	}
}
