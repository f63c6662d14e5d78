/// <summary>
/// A downloadable set of brick packs; unlocking it makes them choosable.
/// </summary>
public class BrickPackDLCPack
{
	public string id { get; private set; }

	private string[] _brickPackIds;

	public BrickPackDLCPack(string idIn, string[] brickPackIds)
	{
		id = idIn;
		_brickPackIds = brickPackIds;
	}

	public void Unlock()
	{
		foreach (string brickPackId in _brickPackIds)
		{
			Singleton<BrickPackManager>.instance.AddBrickPack(brickPackId);
		}
	}
}
