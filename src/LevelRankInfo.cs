using TMPro;
using UnityEngine;

/// <summary>
/// The player's wizard level name and the progress bar toward the next level.
/// </summary>
public class LevelRankInfo
{
	private TextMeshProUGUI _levelLabel;
	private GameObject _progressBar;

	public LevelRankInfo(GameObject container)
	{
		GameObject skin = Singleton<ResourceManager>.instance.InstantiateByName("LEVEL_RANK_INFO", Vector3.zero, container);
		_levelLabel = WBTools.FindChildByName(skin, "Level").GetComponent<TextMeshProUGUI>();
		_progressBar = WBTools.FindChildByName(skin, "ProgressBar");
	}

	/// <summary>
	/// levelWithProgress is the level plus the part of the next level reached (1.5: level 1, half
	/// way to 2), shown without animation; the bar is scaled to the part reached.
	/// </summary>
	public void SetProgressInstant(float levelWithProgress)
	{
		int level = Mathf.FloorToInt(levelWithProgress);
		_levelLabel.text = Singleton<PlayerLevelManager>.instance.GetLevelName(level);
		_progressBar.transform.localScale = new Vector3(levelWithProgress - level, 1f, 1f);
	}
}
