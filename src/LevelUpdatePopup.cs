/*
 * The constructor fills the popup's container with a row per ranked player, the experience line,
 * the level bar set at once from the new total, and a banner when the level changed. Input is
 * hooked only after the popup's in-transition completes. The CONTINUE action unhooks itself before
 * closing, and Cleanup unhooks too in case the popup is removed first.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// After an online match or cup: every player's place, and for the local player the experience
/// won or lost and the wizard level reached (with a level up or down message). Continue closes it.
/// </summary>
public class LevelUpdatePopup : BasePopup
{
	private const float _ROW_SPACING = 90f;

	private static readonly string[] _RANK_IDS = { "LEVEL_UPDATE_RANK_1ST", "LEVEL_UPDATE_RANK_2ND", "LEVEL_UPDATE_RANK_3RD", "LEVEL_UPDATE_RANK_4TH" };

	/// <summary>
	/// showExperience is false for private games, which change no experience; defaultWin marks a
	/// cup won because every other player left.
	/// </summary>
	public LevelUpdatePopup(List<NetPlayerAtStartup> netPlayers, PlayerRankStruct ownRank, List<PlayerRankStruct> playerRanks, int experienceChanged, int originalExperience, int newExperience, bool showExperience, bool defaultWin = false) : base("LEVEL_UPDATE_POPUP")
	{
		GameObject rows = WBTools.FindChildByName(_container, "Players");
		for (int i = 0; i < playerRanks.Count; i++)
		{
			PlayerRankStruct rank = playerRanks[i];
			// Rows stack downward 90 units apart, so three players sit at y 0, -90 and -180. An
			// entry with a null netPlayer gets the offline row; the entry equal to ownRank gets
			// the self row.
			string resource = rank.netPlayer == null ? "LEVEL_UPDATE_PLAYER_RANK_ITEM_OFFLINE" : rank == ownRank ? "LEVEL_UPDATE_PLAYER_RANK_ITEM_SELF" : "LEVEL_UPDATE_PLAYER_RANK_ITEM";
			GameObject row = Singleton<ResourceManager>.instance.InstantiateByName(resource, new Vector3(0f, -i * _ROW_SPACING, 0f), rows);
			// Ranks 1 to 4 map to localized ordinals; any other value, such as 0 or 5, is shown as
			// its plain number.
			WBTools.FindChildByName(row, "Rank").GetComponent<TextMeshProUGUI>().text = rank.rank >= 1 && rank.rank <= _RANK_IDS.Length ? LanguageManager.Gets(_RANK_IDS[rank.rank - 1]) : rank.rank.ToString();
			WBTools.FindChildByName(row, "Name").GetComponent<TextMeshProUGUI>().text = rank.netPlayer != null ? rank.netPlayer.username : LanguageManager.Gets("LEVEL_UPDATE_LEFT_GAME");
		}

		GameObject experience = WBTools.FindChildByName(_container, "Experience");
		// The text is filled even when the object is hidden; showExperience only toggles
		// visibility.
		experience.SetActive(showExperience);
		experience.GetComponent<TextMeshProUGUI>().text = Singleton<LanguageManager>.instance.GetById("LEVEL_UPDATE_EXPERIENCE", new Dictionary<string, string> { { "{xp}", experienceChanged.ToString() } });

		new LevelRankInfo(WBTools.FindChildByName(_container, "LevelRankInfo")).SetProgressInstant(Singleton<PlayerLevelManager>.instance.GetLevelWithProgress(newExperience));

		// Levels are compared rather than experience, so a gain or loss that stays within one
		// level shows no banner. A positive difference picks the up message, and a negative one
		// picks the down message.
		int levelChange = Singleton<PlayerLevelManager>.instance.GetLevel(newExperience) - Singleton<PlayerLevelManager>.instance.GetLevel(originalExperience);
		if (showExperience && levelChange != 0)
		{
			GameObject message = Singleton<ResourceManager>.instance.InstantiateByName(levelChange > 0 ? "LEVEL_UPDATE_POPUP_BOTTOM_MESSAGE" : "LEVEL_UPDATE_POPUP_BOTTOM_MESSAGE_NEGATIVE", Vector3.zero, WBTools.FindChildByName(_container, "BottomMessage"));
			WBTools.FindChildByName(message, "Text").GetComponent<TextMeshProUGUI>().text = LanguageManager.Gets(levelChange > 0 ? "LEVEL_UPDATE_LEVEL_UP" : "LEVEL_UPDATE_LEVEL_DOWN");
		}
	}

	public override void Cleanup()
	{
		if (_inputLayer != null)
		{
			_inputLayer.action -= _HandleAction;
		}
		base.Cleanup();
	}

	protected override void _HandleInComplete()
	{
		// Hooking input only here keeps CONTINUE from closing the popup while it is still
		// animating in.
		_inputLayer.action += _HandleAction;
	}

	private void _HandleAction(string actionId, float value)
	{
		if (actionId == "CONTINUE" && value > 0f)
		{
			_inputLayer.action -= _HandleAction;
			Close();
		}
	}
}
