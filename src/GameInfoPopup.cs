using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// The overview held open during an online match: the mode being played and every player who
/// started it, with wizard, name and level (or offline once gone). It takes no input, so the
/// match still gets the button's release that closes it.
/// </summary>
public class GameInfoPopup : BasePopup
{
	private const float _ROW_SPACING = 90f;

	public GameInfoPopup(GameModeModel gameModeModel, List<NetPlayerAtStartup> netPlayers) : base("GAME_INFO_POPUP", false, false)
	{
		_showCursor = false;
		WBTools.FindChildByName(_container, "Title").GetComponent<TextMeshProUGUI>().text = LanguageManager.Gets("MODE_" + gameModeModel.parentWorld.type);

		GameObject rows = WBTools.FindChildByName(_container, "Players");
		for (int i = 0; i < netPlayers.Count; i++)
		{
			NetPlayer player = netPlayers[i].netPlayer;
			GameObject row = Singleton<ResourceManager>.instance.InstantiateByName("PLAYER_OVERVIEW_ITEM", new Vector3(0f, -i * _ROW_SPACING, 0f), rows);
			WBTools.FindChildByName(row, "Name").GetComponent<TextMeshProUGUI>().text = netPlayers[i].username;
			WBTools.FindChildByName(row, "Level").GetComponent<TextMeshProUGUI>().text = player != null ? Singleton<PlayerLevelManager>.instance.GetLevelName(player.level) : LanguageManager.Gets("PLAYER_INFO_ITEM_PLAYER_OFFLINE");
			if (player != null)
			{
				Singleton<ResourceManager>.instance.InstantiateByName("PLAYER_OVERVIEW_AVATAR_" + player.wizardId, Vector3.zero, WBTools.FindChildByName(row, "Avatar"));
			}
		}
	}

	protected override void _CreateInputLayer()
	{
	}
}
