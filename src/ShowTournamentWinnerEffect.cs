/// <summary>
/// Starts the results item's winner display and marks itself complete at once, so later effects can
/// proceed, but it reports finished only when the item raises showWinnerComplete.
/// </summary>
public class ShowTournamentWinnerEffect : AbstractEffect
{
	private TournamentResultsItem _tournamentResultsItem;
	public ShowTournamentWinnerEffect(TournamentResultsItem tournamentResultsItem) : base()
	{
		_tournamentResultsItem = tournamentResultsItem;
	}

	protected override void _Cleanup()
	{
		_tournamentResultsItem.showWinnerComplete -= _HandleShowWinnerComplete;
	}

	public override AbstractEffect Clone()
	{
		return new ShowTournamentWinnerEffect(_tournamentResultsItem);
	}

	protected override void _Start()
	{
		_tournamentResultsItem.showWinnerComplete += _HandleShowWinnerComplete;
		_tournamentResultsItem.ShowWinner();
		_OnComplete();
	}

	private void _HandleShowWinnerComplete()
	{
		_OnFinish();
	}
}
