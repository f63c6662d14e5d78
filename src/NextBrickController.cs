/// <summary>
/// Copies every change of the game's next-brick value into its own string model. SetGameData starts
/// the forwarding, and Cleanup stops it or does nothing if no game data was set.
/// </summary>
public class NextBrickController : IGameDataModel
{
    private DataModelString _nextBrickModel;
    protected GameData _gameData;

    public NextBrickController(DataModelString nextBrickModel)
    {
        _nextBrickModel = nextBrickModel;
    }

    public void Cleanup()
    {
        if (_gameData != null)
        {
            _gameData.nextBrick.valueChanged -= _HandleNextBrickChanged;
        }
    }

    public void SetGameData(GameData gameData)
    {
        _gameData = gameData;
        _gameData.nextBrick.valueChanged += _HandleNextBrickChanged;
    }

    private void _HandleNextBrickChanged(string newValue, string prevValue)
    {
        _nextBrickModel.value = newValue;
    }
}
