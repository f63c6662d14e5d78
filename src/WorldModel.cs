using System.Collections.Generic;

/// <summary>
/// A world of a game type: its mode type (RACE, PUZZLE, SURVIVAL or ANY), its game modes and, for
/// the single-player worlds, the medals needed to unlock it and the saved unlock progress.
/// </summary>
public class WorldModel : SelectModel
{
	/// <summary>
	/// Stands for every world of a game type.
	/// </summary>
	public static readonly WorldModel ANY = new WorldModel("ANY", "ANY", "ANY", new List<SelectModel>());

	public string type { get; private set; }
	public List<SelectModel> gameModes { get; private set; }
	public int medalCost { get; private set; }
	public bool unlocked;
	public WorldProgressModel progressModel { get; private set; }

	/// <summary>
	/// Each game mode gets this world as its parent. A world holding single-player levels keeps
	/// its progress in the user's save data.
	/// </summary>
	public WorldModel(string typeIn, string idIn, string nameIn, List<SelectModel> gameModesIn, int medalCostIn = 0) : base(idIn, nameIn, null)
	{
		type = typeIn;
		gameModes = gameModesIn;
		medalCost = medalCostIn;
		progressModel = new WorldProgressModel();

		bool singlePlayer = false;
		foreach (SelectModel model in gameModes)
		{
			GameModeModel gameMode = model as GameModeModel;
			if (gameMode != null)
			{
				gameMode.parentWorld = this;
			}
			singlePlayer |= model is AbstractSinglePlayerGameModeModel;
		}

		if (singlePlayer)
		{
			Singleton<SaveDataManager>.instance.RegisterSaveObject("SPW_" + id, progressModel);
		}
	}

	/// <summary>
	/// The modes of the given type; "ANY" gives them all.
	/// </summary>
	public List<GameModeModel> GetGameModesByType(string typeIn)
	{
		List<GameModeModel> ret = new List<GameModeModel>();
		foreach (GameModeModel gameMode in gameModes)
		{
			if (gameMode.type == typeIn || typeIn == "ANY")
			{
				ret.Add(gameMode);
			}
		}
		return ret;
	}
}
