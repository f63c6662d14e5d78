/*
 * Adapts an externally owned GameStats object to the save system by copying its counters into a
 * Hashtable and writing loaded values back into it. Serialize and Deserialize share the short key
 * constants; Clone returns a wrapper around the same GameStats, not a copy.
 */
using System.Collections;

public class UserGameStats : AbstractSaveModel {
	private const string _SPELLS_USED = "SU";
	private const string _BRICKS_PLACED = "BP";
	/// <summary>
	/// The bubblesStabilized counter is stored under this key.
	/// </summary>
	private const string _BUBBLES_STOMPED = "BS";
	private const string _HIGHEST_WAVE = "HW";
	private const string _FASTEST_NORMAL_RACE = "FNR";
	
	private GameStats _gameStats;

	public UserGameStats(GameStats gameStats) : base() {
		_gameStats = gameStats;
	}
	
	public override Hashtable Serialize ()
	{
		Hashtable data = new Hashtable();
		// Spell names are copied into an ArrayList, which Deserialize casts back; a stored value
		// of another type throws there.
		ArrayList spells = new ArrayList();
		
		foreach(string spell in _gameStats.spellsUsed) {
			spells.Add(spell);
		}
		
		data.Add(_BUBBLES_STOMPED, _gameStats.bubblesStabilized.value);
		data.Add(_SPELLS_USED, spells);
		data.Add(_BRICKS_PLACED, _gameStats.bricksPlaced.value);
		data.Add(_HIGHEST_WAVE,_gameStats.highestWaveNumber.value);
		data.Add(_FASTEST_NORMAL_RACE, _gameStats.fastestNormalRaceTime.value);
		
		return data;
	}
	
	public override void Deserialize (Hashtable data)
	{
		if(data.ContainsKey(_SPELLS_USED)) {
			_gameStats.spellsUsed.suppressEvents = true;
			ArrayList spellsUsed = (ArrayList) data[_SPELLS_USED];
			// Loaded names are appended to whatever spellsUsed already holds; nothing is cleared
			// first.
			foreach(string spell in spellsUsed) {
				_gameStats.spellsUsed.Add(spell);
			}
			_gameStats.spellsUsed.suppressEvents = false;
		}

		if(data.Contains(_BUBBLES_STOMPED)) {
			// suppressEvents is set for the write and reset afterwards, so the flag ends false
			// after each loaded counter.
			_gameStats.bubblesStabilized.suppressEvents = true;
			_gameStats.bubblesStabilized.value = System.Convert.ToInt32(data[_BUBBLES_STOMPED]);
			_gameStats.bubblesStabilized.suppressEvents = false;
		}

		if(data.Contains(_BRICKS_PLACED)) {
			_gameStats.bricksPlaced.suppressEvents = true;
			_gameStats.bricksPlaced.value = System.Convert.ToInt32(data[_BRICKS_PLACED]);
			_gameStats.bricksPlaced.suppressEvents = false;
		}
		
		if(data.Contains(_HIGHEST_WAVE)) {
			_gameStats.highestWaveNumber.suppressEvents = true;
			_gameStats.highestWaveNumber.value = System.Convert.ToInt32(data[_HIGHEST_WAVE]);
			_gameStats.highestWaveNumber.suppressEvents = false;
		}
		
		if(data.Contains(_FASTEST_NORMAL_RACE)) {
			_gameStats.fastestNormalRaceTime.value = System.Convert.ToSingle(data[_FASTEST_NORMAL_RACE]);
		}
	}
	
	public override AbstractSaveModel Clone ()
	{
		return new UserGameStats(_gameStats);
	}
}
