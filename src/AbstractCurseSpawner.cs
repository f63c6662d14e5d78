using System;

/// <summary>
/// Base for curse spawners that are updated every frame; subclasses decide when to cast and pass
/// the spell name to castSpell subscribers through _OnCastSpell.
/// </summary>
public abstract class AbstractCurseSpawner : IUpdatable, ICleanup, IInjectable
{
    public event Action<string> castSpell;

    public bool active = true;

    public virtual void Cleanup()
    {
    }

    public abstract void Update();

    protected void _OnCastSpell(string spell)
    {
        if(castSpell != null)
        {
            castSpell(spell);
        }
    }
}
