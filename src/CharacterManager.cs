using System.Collections.Generic;

/// <summary>
/// The ids of the characters a player can choose, in the order they were added.
/// </summary>
public class CharacterManager : Singleton<CharacterManager>
{
	public List<int> availableCharacters { get; private set; }

	public CharacterManager()
	{
		availableCharacters = new List<int>();
	}

	/// <summary>
	/// An id already available is not added twice.
	/// </summary>
	public void AddCharacter(int id)
	{
		if (!availableCharacters.Contains(id))
		{
			availableCharacters.Add(id);
		}
	}
}
