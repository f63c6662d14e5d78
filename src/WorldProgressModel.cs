using System;
using System.Collections;

/// <summary>
/// Saved progress of one single-player world: whether the player has seen it unlock.
/// </summary>
public class WorldProgressModel : AbstractSaveModel
{
	private const string _SEEN_UNLOCKED = "SU";

	public bool seenUnlocked;

	public override Hashtable Serialize()
	{
		Hashtable data = new Hashtable();
		data.Add(_SEEN_UNLOCKED, seenUnlocked);
		return data;
	}

	public override void Deserialize(Hashtable data)
	{
		if (data.ContainsKey(_SEEN_UNLOCKED))
		{
			seenUnlocked = Convert.ToBoolean(data[_SEEN_UNLOCKED]);
		}
	}

	public override AbstractSaveModel Clone()
	{
		WorldProgressModel clone = new WorldProgressModel();
		clone.seenUnlocked = seenUnlocked;
		return clone;
	}
}
