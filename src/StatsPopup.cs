/*
 * Builds a list of stat rows from the saved player stats ("PS") and the current user's game stats,
 * then opens the popup. Each row is made by _AddRow, which stacks rows downward by moving the
 * shared _y offset 50 units per row. The BACK listener is attached only in _HandleInComplete and
 * is removed either when BACK is pressed or in Cleanup, so input is never handled before the popup
 * has finished coming in.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows the current user's statistics: local and online matches per mode and difficulty, the cup
/// record and the running totals. BACK closes it.
/// </summary>
public class StatsPopup : BasePopup
{
	/// <summary>
	/// Vertical step between rows: the first row sits at y 0, the second at -50, the third at -100.
	/// </summary>
	private const float _ROW_HEIGHT = 50f;

	/// <summary>
	/// Running offset for the next row; only _AddRow changes it.
	/// </summary>
	private float _y;

	public StatsPopup() : base("STATS_POPUP")
	{
	}

	public override void Cleanup()
	{
		// Removing a handler that was never added does nothing, so Cleanup works whether or not
		// the popup reached _HandleInComplete.
		if (_inputLayer != null)
		{
			_inputLayer.action -= _HandleAction;
		}

		base.Cleanup();
	}

	protected override void _Open()
	{
		PlayerStats playerStats = Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS");
		GameStats gameStats = MonoBehaviourSingleton<UserManager>.instance.currentUser.gameStats;
		GameObject content = WBTools.FindChildByName(_container, "Content");

		// Each game mode gets a header row followed by one sub-row per difficulty; with 2 modes
		// and 3 difficulties this gives 8 rows.
		foreach (string gameMode in PlayerStats.gameModes)
		{
			_AddRow("STATS_POPUP_STATS_ITEM", content, LanguageManager.Gets(gameMode), string.Empty);
			foreach (string difficulty in PlayerStats.difficulties)
			{
				GamePlayStats stats = playerStats.GetGamePlayStats(gameMode, difficulty);
				// The value shows local then online started matches, for example
				// "<STATS_LOCAL_MATCHES text> 5 / 2".
				_AddRow("STATS_POPUP_STATS_SUBITEM", content, LanguageManager.Gets(difficulty), LanguageManager.Gets("STATS_LOCAL_MATCHES") + " " + stats.localStarted.value + " / " + stats.onlineStarted.value);
			}
		}

		GamePlayStats cup = playerStats.cupPlayStats;
		// Ratio example: 3 won and 1 lost gives 100 × 3 / 4 = 75, shown as "75%"; with no cup
		// games it shows "-" rather than dividing by zero.
		int cupGames = cup.won.value + cup.lost.value;
		_AddRow("STATS_POPUP_CUP_STATS_ITEM", content, LanguageManager.Gets("STATS_CUP"), string.Empty);
		_AddRow("STATS_POPUP_CUP_SUB_STATS_ITEM", content, LanguageManager.Gets("STATS_GAMES_WON"), cup.won.value.ToString());
		_AddRow("STATS_POPUP_CUP_SUB_STATS_ITEM", content, LanguageManager.Gets("STATS_GAMES_LOST"), cup.lost.value.ToString());
		_AddRow("STATS_POPUP_CUP_SUB_STATS_ITEM", content, LanguageManager.Gets("STATS_GAMES_RATIO"), cupGames > 0 ? Mathf.RoundToInt(100f * cup.won.value / cupGames) + "%" : "-");

		// Seconds shown as hours and minutes, for example 4500 s becomes "1:15".
		_AddRow("STATS_POPUP_OTHER_STATS_ITEM", content, LanguageManager.Gets("STATS_TIME_PLAYED"), TimeSpan.FromSeconds(playerStats.timePlayed).ToString(@"h\:mm"));
		_AddRow("STATS_POPUP_OTHER_STATS_ITEM", content, LanguageManager.Gets("STATS_BRICKS_PLACED"), gameStats.bricksPlaced.value.ToString());
		// Copies spellsUsed into a list only so its entries can be counted.
		_AddRow("STATS_POPUP_OTHER_STATS_ITEM", content, LanguageManager.Gets("STATS_SPELLS_USED"), new List<string>(gameStats.spellsUsed).Count.ToString());
		_AddRow("STATS_POPUP_OTHER_STATS_ITEM", content, LanguageManager.Gets("STATS_BUBBLES_STABILIZED"), gameStats.bubblesStabilized.value.ToString());
		_AddRow("STATS_POPUP_OTHER_STATS_ITEM", content, LanguageManager.Gets("STATS_HIGHEST_WAVE"), gameStats.highestWaveNumber.value.ToString());
		// Shown as minutes, seconds and hundredths; 83.456 s becomes "1:23.45", because "ff" cuts
		// the fraction off rather than rounding it.
		_AddRow("STATS_POPUP_OTHER_STATS_ITEM", content, LanguageManager.Gets("STATS_FASTEST_NORMAL_RACE"), TimeSpan.FromSeconds(gameStats.fastestNormalRaceTime.value).ToString(@"m\:ss\.ff"));

		// Called after every row exists, so the popup opens with its content already filled.
		base._Open();
	}

	protected override void _HandleInComplete()
	{
		// Input is listened to only once the opening has finished; a BACK pressed earlier is
		// ignored.
		_inputLayer.action += _HandleAction;
	}

	/// <summary>
	/// One row below the previous one, with its label and value texts.
	/// </summary>
	private void _AddRow(string resourceName, GameObject parent, string label, string value)
	{
		// Created at the origin under the content object, then placed at the current offset.
		GameObject row = Singleton<ResourceManager>.instance.InstantiateByName(resourceName, Vector3.zero, parent);
		row.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, _y);
		WBTools.FindChildByName(row, "Label").GetComponent<TextMeshProUGUI>().text = label;
		WBTools.FindChildByName(row, "Value").GetComponent<TextMeshProUGUI>().text = value;
		_y -= _ROW_HEIGHT;
	}

	private void _HandleAction(string actionId, float value)
	{
		// A value above 0 counts as a press. The handler is removed before Close so that a second
		// press cannot close the popup again.
		if (actionId == "BACK" && value > 0)
		{
			_inputLayer.action -= _HandleAction;
			Close();
		}
	}
}
