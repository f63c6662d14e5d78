using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The standings of a cup after a match: the cup's trophy and a row per player. Continue (or,
/// online, a short wait) raises next; a decided cup first highlights its winner.
/// </summary>
public class TournamentResultsPopup : BasePopup
{
	private const float _ROW_SPACING = 110f;
	private const float _AUTO_NEXT_DELAY = 3f;

	public event Action next;

	private List<TournamentResultsItem> _items = new List<TournamentResultsItem>();
	private TournamentResultsItem _winnerItem;
	private ShowTournamentWinnerEffect _winnerEffect;
	private bool _autoNext;
	private bool _nextSent;
	private Tweener _autoNextTween;

	/// <summary>
	/// winnerId is the id of the player who has won the cup, if any. Local players without a
	/// network name are shown by their number.
	/// </summary>
	public TournamentResultsPopup(List<NetPlayerAtStartup> netPlayers, List<string> controllerIds, Dictionary<string, List<PlayerMatchResult>> resultsByPlayer, int targetScore, string cupType, List<int> wizardIds, string winnerId, bool autoNext) : base("TOURNAMENT_RESULTS_POPUP")
	{
		_autoNext = autoNext;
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

			TournamentResultsItem item = new TournamentResultsItem(rows, new Vector3(0f, -i * _ROW_SPACING, 0f), username, wizardIds[i], resultsByPlayer[controllerIds[i]], targetScore);
			_items.Add(item);
			if (controllerIds[i] == winnerId)
			{
				_winnerItem = item;
			}
		}
	}

	public override void Cleanup()
	{
		if (_inputLayer != null)
		{
			_inputLayer.action -= _HandleAction;
		}
		if (_winnerEffect != null)
		{
			_winnerEffect.Cleanup();
		}
		if (_autoNextTween != null && _autoNextTween.IsActive())
		{
			_autoNextTween.Kill();
		}
		foreach (TournamentResultsItem item in _items)
		{
			item.Cleanup();
		}
		_items.Clear();

		base.Cleanup();
	}

	protected override void _HandleInComplete()
	{
		if (_winnerItem != null)
		{
			_winnerEffect = new ShowTournamentWinnerEffect(_winnerItem);
			_winnerEffect.Start();
		}

		if (_autoNext)
		{
			_autoNextTween = DOTween.To(_SetDelay, 0f, 1f, _AUTO_NEXT_DELAY).SetUpdate(true).OnComplete(_OnNext);
		}
		else
		{
			_inputLayer.action += _HandleAction;
		}
	}

	private void _SetDelay(float value)
	{
	}

	private void _HandleAction(string actionId, float value)
	{
		if (actionId == "CONTINUE" && value > 0f)
		{
			_OnNext();
		}
	}

	/// <summary>
	/// Raised once.
	/// </summary>
	private void _OnNext()
	{
		if (_nextSent)
		{
			return;
		}
		_nextSent = true;
		new LocalAudioEffect("SFX_MENU_CONFIRM").Start();
		if (next != null)
		{
			next();
		}
	}
}
