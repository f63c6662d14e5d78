/*
 * Holds matchmaking and analytics tuning values with built-in defaults and maps them to and from a
 * Hashtable. Deserialize replaces only fields whose keys are present; the ELO range array travels
 * as one semicolon-joined string produced by _SerializeIntArray and split back by
 * _DeserializeIntArray.
 */
using UnityEngine;
using System.Collections;

public class RemoteSettings : AbstractSaveModel {
	private const string _ELO_SEARCH_RANGES = "ESR";
	private const string _ELO_SEARCH_CAP = "ESC";
	private const string _ELO_RESET_TRESHOLD = "ERT";
	private const string _ANALYTICS_SAMPLE_RATE = "ASR";
	private const string _QUICKMATCH_RANDOM_RANDOM = "QMRR";
	private const string _CAP_ELO_SEARCH = "CES";

	public int[] eloSearchRanges;
	public int eloSearchCap;
	public int eloResetTreshold;
	public float analyticsSampleRate;
	public bool quickMatchRandomRandom;
	public bool capEloSearch;

	public RemoteSettings() : base() {
		// Defaults hold until a loaded table overrides them; these four ranges serialize as
		// "50;100;200;500".
		eloSearchRanges = new int[] { 50, 100, 200, 500 };
		eloSearchCap = 3;
		eloResetTreshold = 10000;
		analyticsSampleRate = 1;
		quickMatchRandomRandom = true;
		capEloSearch = false;
	}

	public override Hashtable Serialize() {
		Hashtable data = new Hashtable();
		
		data.Add(_ELO_SEARCH_RANGES, _SerializeIntArray(eloSearchRanges));
		data.Add(_ELO_SEARCH_CAP, eloSearchCap);
		data.Add(_ELO_RESET_TRESHOLD, eloResetTreshold);
		data.Add(_ANALYTICS_SAMPLE_RATE, analyticsSampleRate);
		data.Add(_QUICKMATCH_RANDOM_RANDOM, quickMatchRandomRandom);
		data.Add(_CAP_ELO_SEARCH, capEloSearch);
		return data;
	}
	
	public override void Deserialize(Hashtable data) {
		if(data.ContainsKey(_ELO_SEARCH_RANGES)) {
			// The stored value must be a string; any other type throws InvalidCastException at
			// this cast.
			eloSearchRanges = _DeserializeIntArray((string) data[_ELO_SEARCH_RANGES]);
		}

		if(data.ContainsKey(_ELO_SEARCH_CAP)) {
			eloSearchCap = System.Convert.ToInt32(data[_ELO_SEARCH_CAP]);
		}

		if(data.ContainsKey(_ELO_RESET_TRESHOLD)) {
			eloResetTreshold = System.Convert.ToInt32(data[_ELO_RESET_TRESHOLD]);
		}

		if(data.ContainsKey(_ANALYTICS_SAMPLE_RATE)) {
			analyticsSampleRate = System.Convert.ToSingle(data[_ANALYTICS_SAMPLE_RATE]);
		}

		if(data.ContainsKey(_QUICKMATCH_RANDOM_RANDOM)) {
			quickMatchRandomRandom = System.Convert.ToBoolean(data[_QUICKMATCH_RANDOM_RANDOM]);
		}

		if(data.ContainsKey(_CAP_ELO_SEARCH)) {
			capEloSearch = System.Convert.ToBoolean(data[_CAP_ELO_SEARCH]);
		}
	}
	
	public override AbstractSaveModel Clone() {
		return new RemoteSettings();
	}

	/// <summary>
	/// Puts ';' only between elements, so {50, 100} gives "50;100" and an empty array gives an
	/// empty string.
	/// </summary>
	protected string _SerializeIntArray(int[] intArray) {
		string result = string.Empty;

		for(int i=0;i<intArray.Length;i++) {
			result += intArray[i].ToString();
			if(i < intArray.Length-1) {
				result += ';';
			}
		}

		return result;
	}

	/// <summary>
	/// Splitting an empty string yields one empty entry, which Convert.ToInt32 rejects with
	/// FormatException; a trailing ';' fails the same way.
	/// </summary>
	protected int[] _DeserializeIntArray(string value) {
		string[] values = value.Split(';');
		int[] result = new int[values.Length];

		for(int i=0;i<values.Length;i++) {
			result[i] = System.Convert.ToInt32(values[i]);
		}

		return result;
	}

}
