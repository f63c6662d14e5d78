/*
 * Fills the cup winner popup once, in the constructor: title, name, a trophy prefab chosen by cup
 * type, an avatar chosen by wizard id, a score and an experience bonus line. The CONTINUE listener
 * is attached only after the popup has finished coming in, together with the winner sound. It is
 * removed on CONTINUE or in Cleanup.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// The cup's winner: trophy, wizard, name and medal count, with the cup experience bonus in a
/// ranked online cup. Continue closes it.
/// </summary>
public class TournamentWinnerPopup : BasePopup
{
	public TournamentWinnerPopup(string cupType, int playerIndex, List<PlayerMatchResult> results, string winnerId, int wizardId, bool ranked, int playerCount, string username) : base("TOURNAMENT_WINNER_POPUP")
	{
		WBTools.FindChildByName(_container, "Title").GetComponent<TextMeshProUGUI>().text = LanguageManager.Gets("POPUP_TOURNAMENT_WINNER_TITLE");
		WBTools.FindChildByName(_container, "Name").GetComponent<TextMeshProUGUI>().text = username;
		Singleton<ResourceManager>.instance.InstantiateByName("TOURNAMENT_WINNER_TROPHY_" + cupType, Vector3.zero, WBTools.FindChildByName(_container, "Trophy"));
		Singleton<ResourceManager>.instance.InstantiateByName("PLAYER_OVERVIEW_AVATAR_" + wizardId, Vector3.zero, WBTools.FindChildByName(_container, "Avatar"));

		// Each match adds 4 minus the rank, never less than 0. Rank 1 gives 3, rank 2 gives 2,
		// rank 3 gives 1, and rank 4 or worse gives 0. Ranks 1, 1 and 2 add up to 8.
		int score = 0;
		foreach (PlayerMatchResult result in results)
		{
			score += Mathf.Max(0, 4 - result.rank);
		}
		WBTools.FindChildByName(_container, "Score").GetComponent<TextMeshProUGUI>().text = score.ToString();

		GameObject bonus = WBTools.FindChildByName(_container, "Bonus");
		// The bonus text is filled in either way but is visible only in a ranked cup.
		bonus.SetActive(ranked);
		// The {xp} placeholder becomes CupMatchFlowController.FIRST_PLACE_XP.
		bonus.GetComponent<TextMeshProUGUI>().text = LanguageManager.Gets("CUP_EXPERIENCE_BONUS") + " " + Singleton<LanguageManager>.instance.GetById("LEVEL_UPDATE_EXPERIENCE", new Dictionary<string, string> { { "{xp}", CupMatchFlowController.FIRST_PLACE_XP.ToString() } });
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
		new LocalAudioEffect("SFX_WINNER").Start();
		// CONTINUE is listened for only after the opening has finished and the winner sound has
		// started.
		_inputLayer.action += _HandleAction;
	}

	private void _HandleAction(string actionId, float value)
	{
		if (actionId == "CONTINUE" && value > 0f)
		{
			// The handler is removed before Close so a repeated press cannot close the popup
			// twice.
			_inputLayer.action -= _HandleAction;
			Close();
		}
	}
}
