/// <summary>
/// A downloadable pack of characters; unlocking it makes them choosable.
/// </summary>
public class CharacterDLCPack
{
	public string id { get; private set; }

	private int[] _characterIds;

	public CharacterDLCPack(string idIn, int[] characterIds)
	{
		id = idIn;
		_characterIds = characterIds;
	}

	public void Unlock()
	{
		foreach (int characterId in _characterIds)
		{
			Singleton<CharacterManager>.instance.AddCharacter(characterId);
		}
	}
}
