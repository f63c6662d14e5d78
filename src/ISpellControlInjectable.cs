/// <summary>
/// Injectable that receives a SpellControl instance through its single setter.
/// </summary>
public interface ISpellControlInjectable : IInjectable 
{

	void SetSpellControl(SpellControl spellControl);
}
