/// <summary>
/// Base rule whose lifecycle hooks (Init, Update, Enable, Disable, Cleanup) are all empty until a
/// subclass overrides them.
/// </summary>
public class AbstractGamePlayRule : ICleanup, IUpdatable, IInjectable
{
    public AbstractGamePlayRule()
    {
    }

    public virtual void Init()
    {
    }

    public virtual void Cleanup()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Enable()
    {
    }

    public virtual void Disable()
    {
    }
}
