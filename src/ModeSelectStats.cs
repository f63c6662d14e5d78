/*
 * Holds three menu indices and round-trips them through a Hashtable under the one-letter keys
 * below. Serialize always writes all three, and Deserialize reads back whichever of them it finds.
 */
using System;
using System.Collections;

/// <summary>
/// The mode, difficulty and cup last chosen on a mode select screen, as list indices.
/// </summary>
public class ModeSelectStats
{
	private const string _SELECTED_MODE = "M";
	private const string _SELECTED_DIFFICULTY = "D";
	private const string _SELECTED_CUP = "C";

	public int selectedMode;
	public int selectedDifficulty;
	public int selectedCup;

	public Hashtable Serialize()
	{
		Hashtable data = new Hashtable();
		// Hashtable.Add throws on a duplicate key, but the table is new and the three keys differ.
		data.Add(_SELECTED_MODE, selectedMode);
		data.Add(_SELECTED_DIFFICULTY, selectedDifficulty);
		data.Add(_SELECTED_CUP, selectedCup);
		return data;
	}

	public void Deserialize(Hashtable data)
	{
		// A missing key leaves the current field as it is, so a table holding only "M" updates
		// just selectedMode. Convert.ToInt32 accepts any boxed numeric type; a double such as 2.6
		// is rounded to 3.
		if (data.ContainsKey(_SELECTED_MODE))
		{
			selectedMode = Convert.ToInt32(data[_SELECTED_MODE]);
		}

		if (data.ContainsKey(_SELECTED_DIFFICULTY))
		{
			selectedDifficulty = Convert.ToInt32(data[_SELECTED_DIFFICULTY]);
		}

		if (data.ContainsKey(_SELECTED_CUP))
		{
			selectedCup = Convert.ToInt32(data[_SELECTED_CUP]);
		}
	}
}
