using System.Collections.Generic;

/// <summary>
/// One player's data models, kept by key (the names in GameDataModelName). A missing key reads as
/// null.
/// </summary>
public class GameModel : ICleanup
{
	public const string BRICK_COUNT = GameDataModelName.BRICK_COUNT;
	public const string BRICKS_ZAPPED = GameDataModelName.BRICKS_ZAPPED;
	public const string CAMERA_OFFSET = GameDataModelName.CAMERA_OFFSET;
	public const string MATCH_RANK = GameDataModelName.MATCH_RANK;
	public const string MOST_BRICKS = GameDataModelName.MOST_BRICKS;
	public const string TARGET_HEIGHT = GameDataModelName.TARGET_HEIGHT;
	public const string TOWER_HEIGHT = GameDataModelName.TOWER_HEIGHT;
	public const string TOWER_WIDTH = GameDataModelName.TOWER_WIDTH;
	public const string WIDEST_TOWER = GameDataModelName.WIDEST_TOWER;

	private Dictionary<string, IDataModel> _dataModels = new Dictionary<string, IDataModel>();

	/// <summary>
	/// Adding a key again replaces the model held under it.
	/// </summary>
	public void AddDataModel(string key, IDataModel dataModel)
	{
		_dataModels[key] = dataModel;
	}

	public IDataModel GetDataModel(string key)
	{
		IDataModel dataModel;
		_dataModels.TryGetValue(key, out dataModel);
		return dataModel;
	}

	public T GetDataModel<T>(string key) where T : class, IDataModel
	{
		return GetDataModel(key) as T;
	}

	public bool ContainsDataModel(string key)
	{
		return _dataModels.ContainsKey(key);
	}

	/// <summary>
	/// Cleans every model up; models shared between players are cleaned once per holder.
	/// </summary>
	public void Cleanup()
	{
		foreach (IDataModel dataModel in _dataModels.Values)
		{
			if (dataModel is AbstractDataModel<float>) { ((AbstractDataModel<float>)dataModel).Cleanup(); }
			else if (dataModel is AbstractDataModel<int>) { ((AbstractDataModel<int>)dataModel).Cleanup(); }
			else if (dataModel is AbstractDataModel<string>) { ((AbstractDataModel<string>)dataModel).Cleanup(); }
			else if (dataModel is AbstractDataModel<bool>) { ((AbstractDataModel<bool>)dataModel).Cleanup(); }
		}
	}
}
