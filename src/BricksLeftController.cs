/// <summary>
/// Takes one brick off the mode's BRICK_LEFT model for each brick the board spawns.
/// </summary>
public class BricksLeftController : IGameDataModel
{
    private DataModelInt _bricksLeftModel;
    protected GameData _gameData;

    public BricksLeftController(DataModelInt bricksLeftModel)
    {
        _bricksLeftModel = bricksLeftModel;
    }

    public void Cleanup()
    {
        if (_gameData != null)
        {
            _gameData.bricksSpawned.valueChanged -= _HandleBricksSpawnedChanged;
        }
    }

    public void SetGameData(GameData gameData)
    {
        _gameData = gameData;
        _gameData.bricksSpawned.valueChanged += _HandleBricksSpawnedChanged;
    }

    private void _HandleBricksSpawnedChanged(int newValue, int prevValue)
    {
        _bricksLeftModel.value -= newValue - prevValue;
    }
}
