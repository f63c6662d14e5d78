/// <summary>
/// Counts one brick used in the mode's BRICKS_USED model for each brick the board spawns.
/// </summary>
public class BricksUsedController : IGameDataModel
{
    private DataModelInt _bricksUsedModel;
    protected GameData _gameData;

    public BricksUsedController(DataModelInt bricksUsedModel)
    {
        _bricksUsedModel = bricksUsedModel;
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
        _bricksUsedModel.value += newValue - prevValue;
    }
}
