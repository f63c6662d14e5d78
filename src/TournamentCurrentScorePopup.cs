using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cup standings held open during a cup match, one row per player. It takes no input, so the
/// match still gets the button's release that closes it.
/// </summary>
public class TournamentCurrentScorePopup : BasePopup
{
	private const float _ROW_SPACING = 110f;

	private List<TournamentResultsItem> _items = new List<TournamentResultsItem>();

	/// <summary>
	/// Local players without a network name are shown by their number.
	/// </summary>
	public TournamentCurrentScorePopup(List<NetPlayerAtStartup> netPlayers, List<string> controllerIds, Dictionary<string, List<PlayerMatchResult>> resultsByPlayer, int targetScore, string cupType, List<int> wizardIds) : base("TOURNAMENT_RESULTS_POPUP", false, false)
	{
		_showCursor = false;
		Singleton<ResourceManager>.instance.InstantiateByName("TOURNAMENT_RESULTS_TROPHY_" + cupType, Vector3.zero, WBTools.FindChildByName(_container, "Trophy"));

		GameObject rows = WBTools.FindChildByName(_container, "Items");
		for (int i = 0; i < controllerIds.Count; i++)
		{
			string username = (i + 1).ToString();
			if (netPlayers != null)
			{
				foreach (NetPlayerAtStartup netPlayer in netPlayers)
				{
					if (netPlayer.id == controllerIds[i])
					{
						username = netPlayer.username;
					}
				}
			}
			_items.Add(new TournamentResultsItem(rows, new Vector3(0f, -i * _ROW_SPACING, 0f), username, wizardIds[i], resultsByPlayer[controllerIds[i]], targetScore));
		}
	}

	public override void Cleanup()
	{
		foreach (TournamentResultsItem item in _items)
		{
			item.Cleanup();
		}
		_items.Clear();
		base.Cleanup();
	}

	protected override void _CreateInputLayer()
	{
	}
}
