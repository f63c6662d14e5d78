/// <summary>
/// Spell name with an integer weight, which is its repeat count in pools.
/// </summary>
public class SpellStruct
{
	public string name;
	public int weight;

	public SpellStruct(string nameIn, int weightIn)
	{
		name = nameIn;
		weight = weightIn;
	}
}
