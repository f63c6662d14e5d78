using System;
using System.Collections;

/// <summary>
/// Saved progress of one single-player level: its state and the state the player has already
/// seen animated in the level select.
/// </summary>
public class GameModeProgressModel : AbstractSaveModel
{
	private const string _STATE = "S";
	private const string _SEEN_STATE = "SS";

	public DataModelString state;
	public string seenState;

	public GameModeProgressModel()
	{
		state = new DataModelString(true);
		state.value = SinglePlayerGameModeProgressState.LOCKED.ToString();
		seenState = state.value;
	}

	public override Hashtable Serialize()
	{
		Hashtable data = new Hashtable();
		data.Add(_STATE, state.value);
		data.Add(_SEEN_STATE, seenState);
		return data;
	}

	public override void Deserialize(Hashtable data)
	{
		if (data.ContainsKey(_STATE))
		{
			state.value = Convert.ToString(data[_STATE]);
		}

		if (data.ContainsKey(_SEEN_STATE))
		{
			seenState = Convert.ToString(data[_SEEN_STATE]);
		}
	}

	public override AbstractSaveModel Clone()
	{
		GameModeProgressModel clone = new GameModeProgressModel();
		clone.state.value = state.value;
		clone.seenState = seenState;
		return clone;
	}
}
