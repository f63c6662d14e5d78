/// <summary>
/// Copies every change of the game's brick count into the mode's BRICK_COUNT model.
/// </summary>
public class BrickCountController : IGameDataModel
{
    private DataModelInt _brickCountModel;
    protected GameData _gameData;

    public BrickCountController(DataModelInt brickCountModel)
    {
        _brickCountModel = brickCountModel;
    }

    public void Cleanup()
    {
        if (_gameData != null)
        {
            _gameData.brickCount.valueChanged -= _HandleBrickCountChanged;
        }
    }

    public void SetGameData(GameData gameData)
    {
        _gameData = gameData;
        _gameData.brickCount.valueChanged += _HandleBrickCountChanged;
    }

    private void _HandleBrickCountChanged(int newValue, int prevValue)
    {
        _brickCountModel.value = newValue;
    }
}
