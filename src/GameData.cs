/// <summary>
/// The counters a board's play writes. It exists from the board's start, so the mode's data
/// controllers can listen to it before the board is set up; LinkGameModel then mirrors tower
/// height, tower width and bricks spawned into the game model's models of those names (adding
/// its own where the mode added none).
/// </summary>
public class GameData
{
	public DataModelString nextBrick { get; private set; }
	public DataModelInt brickCount { get; private set; }
	public DataModelFloat towerHeight { get; private set; }
	public DataModelFloat towerWidth { get; private set; }
	public DataModelInt bricksSpawned { get; private set; }
	public DataModelInt bricksPlaced { get; private set; }
	public DataModelInt bricksDropped { get; private set; }
	public DataModelInt bricksDiscarded { get; private set; }

	private DataModelFloat _towerHeightModel;
	private DataModelFloat _towerWidthModel;
	private DataModelInt _bricksSpawnedModel;

	public GameData()
	{
		nextBrick = new DataModelString();
		brickCount = new DataModelInt();
		towerHeight = new TowerHeightModel();
		towerWidth = new TowerWidthModel();
		bricksSpawned = new BricksSpawnedModel();
		bricksPlaced = new DataModelInt();
		bricksDropped = new DataModelInt();
		bricksDiscarded = new DataModelInt();
	}

	public void LinkGameModel(GameModel gameModel)
	{
		_towerHeightModel = _Link(gameModel, GameDataModelName.TOWER_HEIGHT, towerHeight);
		_towerWidthModel = _Link(gameModel, GameDataModelName.TOWER_WIDTH, towerWidth);
		_bricksSpawnedModel = _Link(gameModel, GameDataModelName.BRICKS_SPAWNED, bricksSpawned);

		towerHeight.valueChanged += _HandleTowerHeightChanged;
		towerWidth.valueChanged += _HandleTowerWidthChanged;
		bricksSpawned.valueChanged += _HandleBricksSpawnedChanged;
	}

	public void Cleanup()
	{
		towerHeight.valueChanged -= _HandleTowerHeightChanged;
		towerWidth.valueChanged -= _HandleTowerWidthChanged;
		bricksSpawned.valueChanged -= _HandleBricksSpawnedChanged;
	}

	/// <summary>
	/// Returns the mode's model to mirror into, or null when the game model now holds ours.
	/// </summary>
	private static T _Link<T>(GameModel gameModel, string key, T own) where T : class, IDataModel
	{
		T model = gameModel.GetDataModel<T>(key);
		if (model == null)
		{
			gameModel.AddDataModel(key, own);
		}
		return model == own ? null : model;
	}

	private void _HandleTowerHeightChanged(float value, float previousValue)
	{
		if (_towerHeightModel != null)
		{
			_towerHeightModel.value = value;
		}
	}

	private void _HandleTowerWidthChanged(float value, float previousValue)
	{
		if (_towerWidthModel != null)
		{
			_towerWidthModel.value = value;
		}
	}

	private void _HandleBricksSpawnedChanged(int value, int previousValue)
	{
		if (_bricksSpawnedModel != null)
		{
			_bricksSpawnedModel.value = value;
		}
	}
}
