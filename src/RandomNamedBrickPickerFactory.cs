/// <summary>
/// Makes random bag pickers over the normal bricks. Every picker of one game shares the seed, so all
/// players get the same order; Reset draws a new seed for the next game.
/// </summary>
public class RandomNamedBrickPickerFactory : IBrickPickerFactory, ISeedable, IResettable
{
	private static readonly System.Random _SEEDER = new System.Random();

	public int seed { get; set; }

	public RandomNamedBrickPickerFactory()
	{
		Reset();
	}

	public void Init()
	{
	}

	public void Reset()
	{
		seed = _SEEDER.Next();
	}

	public IBrickPicker CreateBrickPicker()
	{
		return new RandomBagBrickNamePicker(BrickHelper.NORMAL_BRICKS, seed);
	}
}
