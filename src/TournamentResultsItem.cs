using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// One player's row of the cup results: name, wizard, a medal per match played (gold, silver,
/// bronze, or empty below third) and the medal score against the target.
/// </summary>
public class TournamentResultsItem : ICleanup
{
	private const float _WINNER_SCALE = 1.2f;
	private const float _WINNER_TIME = 0.5f;

	public event Action showWinnerComplete;

	public GameObject skin { get; private set; }

	private Tweener _tween;

	public TournamentResultsItem(GameObject parent, Vector3 position, string username, int wizardId, List<PlayerMatchResult> results, int targetScore)
	{
		skin = Singleton<ResourceManager>.instance.InstantiateByName("TOURNAMENT_RESULTS_ITEM", position, parent);
		WBTools.FindChildByName(skin, "Name").GetComponent<TextMeshProUGUI>().text = username;
		Singleton<ResourceManager>.instance.InstantiateByName("PLAYER_OVERVIEW_AVATAR_" + wizardId, Vector3.zero, WBTools.FindChildByName(skin, "Avatar"));

		GameObject medals = WBTools.FindChildByName(skin, "Medals");
		int score = 0;
		foreach (PlayerMatchResult result in results)
		{
			string[] medalNames = { "TOURNAMENT_RESULTS_GOLD", "TOURNAMENT_RESULTS_SILVER", "TOURNAMENT_RESULTS_BRONZE" };
			string medal = result.rank >= 1 && result.rank <= 3 ? medalNames[result.rank - 1] : "TOURNAMENT_RESULTS_EMPTY";
			Singleton<ResourceManager>.instance.InstantiateByName(medal, Vector3.zero, medals);
			// Rank 1 scores 3, 2 scores 2, 3 scores 1, as the cup counts medals.
			score += Mathf.Max(0, 4 - result.rank);
		}
		WBTools.FindChildByName(skin, "Score").GetComponent<TextMeshProUGUI>().text = score + "/" + targetScore;
		WBTools.FindChildByName(skin, "Winner").SetActive(false);
	}

	/// <summary>
	/// Marks the row as the cup's winner; showWinnerComplete follows the highlight.
	/// </summary>
	public void ShowWinner()
	{
		WBTools.FindChildByName(skin, "Winner").SetActive(true);
		_tween = skin.transform.DOScale(_WINNER_SCALE, _WINNER_TIME).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(_HandleWinnerShown);
	}

	public void Cleanup()
	{
		if (_tween != null && _tween.IsActive())
		{
			_tween.Kill();
		}
		UnityEngine.Object.Destroy(skin);
	}

	private void _HandleWinnerShown()
	{
		if (showWinnerComplete != null)
		{
			showWinnerComplete();
		}
	}
}
