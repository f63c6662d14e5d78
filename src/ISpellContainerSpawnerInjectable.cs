/// <summary>
/// Injectable that receives a SpellContainerSpawner through its single setter method.
/// </summary>
public interface ISpellContainerSpawnerInjectable : IInjectable
{
	void SetSpellContainerSpawner(SpellContainerSpawner spellContainerSpawner);
}
