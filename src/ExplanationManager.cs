/*
 * Holds a registry of single explanations keyed by id, an ordered list of overview entries, and
 * two show-once flags for the controls hints.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExplanationManager : Singleton<ExplanationManager>
{
	private Dictionary<string, ExplanationStruct> _explanations;
	private List<ExplanationOverviewModel> _overviewExplanations;
	private bool _showMultiplayerControls;
	private bool _showSinglePlayerControls;

	public bool explanationsEnabled = true;
	public bool resetAllExplanations = false;

	public ExplanationManager()
	{
		_showMultiplayerControls = true;
		_showSinglePlayerControls = true;

		_explanations = new Dictionary<string, ExplanationStruct> ();
		_overviewExplanations = new List<ExplanationOverviewModel> ();
	}

	/// <summary>
	/// Dictionary.Add throws on a duplicate id, so each id can be registered only once.
	/// </summary>
	public void AddExplanation(string id, ExplanationStruct explanation)
	{
		_explanations.Add (id, explanation);
	}

	public void AddExplanationOverview(ExplanationOverviewModel explanation)
	{
		_overviewExplanations.Add (explanation);
	}

	public ExplanationStruct GetExplanation(string id)
	{
		if (_explanations.ContainsKey (id))
		{
			return _explanations [id];
		}

		// An unknown id yields null, so callers must check the result before reading it.
		return null;
	}

	public List<ExplanationOverviewModel> GetOverviewExplanations()
	{
		return _overviewExplanations;
	}

	/// <summary>
	/// Read-and-clear: the first call returns true, and later calls return false until
	/// ResetAllExplanations sets the flag again.
	/// </summary>
	public bool GetShowMultiplayerControls()
	{
		bool show = _showMultiplayerControls;
		_showMultiplayerControls = false;
		return show;
	}

	public bool GetShowSinglePlayerControls()
	{
		bool show = _showSinglePlayerControls;
		_showSinglePlayerControls = false;
		return show;
	}

	public void ResetAllExplanations()
	{
		_showMultiplayerControls = true;
		_showSinglePlayerControls = true;

		// Only sets the public flag; nothing here clears it again or removes stored explanations.
		resetAllExplanations = true;
	}
}
