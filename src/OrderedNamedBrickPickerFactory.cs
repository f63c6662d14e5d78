/// <summary>
/// Makes pickers that hand out the given names in order, up to the given number of bricks.
/// </summary>
public class OrderedNamedBrickPickerFactory : IBrickPickerFactory
{
	private string[] _brickNames;
	private int _numBricksToSpawn;

	public OrderedNamedBrickPickerFactory(string[] brickNames, int numBricksToSpawn)
	{
		_brickNames = brickNames;
		_numBricksToSpawn = numBricksToSpawn;
	}

	public void Init()
	{
	}

	public IBrickPicker CreateBrickPicker()
	{
		return new OrderedBrickPicker(_brickNames, _numBricksToSpawn);
	}
}
