/// <summary>
/// Adds a highscore message to the single-player end sequence. On "inComplete", the score model
/// named at construction (BRICK_COUNT by default) is compared with HIGHSCORE. If it is strictly
/// greater, the HUD's HighscoreView shows its message when such a view exists: 42 against 40 shows
/// it, 40 against 40 does not. The base handler then finishes the sequence.
/// </summary>
public class SinglePlayerLeaderboardBaskController : SinglePlayerBaskController, IGameModelInjectable, IHUDInjectable
{
    private GameModel _gameModel;
    private string _scoreModelName;

    public SinglePlayerLeaderboardBaskController(bool hideHUDOnFinish = true, bool playWinStinger = false, string scoreModelName = "BRICK_COUNT")
        : base(hideHUDOnFinish, playWinStinger)
    {
        _scoreModelName = scoreModelName;
    }

    public void SetGameModel(GameModel gameModel)
    {
        _gameModel = gameModel;
    }

    protected override void _HandleEndTextAnimationEvent(string eventName)
    {
        if (eventName == "inComplete")
        {
            var score = _gameModel.GetDataModel<DataModelInt>(_scoreModelName);
            var highscore = _gameModel.GetDataModel<DataModelInt>("HIGHSCORE");
            if (score.value > highscore.value)
            {
                var hudView = _hud.GetView<HighscoreView>();
                if (hudView != null)
                {
                    hudView.ShowHighscoreMessage();
                }
            }
        }

        base._HandleEndTextAnimationEvent(eventName);
    }
}
