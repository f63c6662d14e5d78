/// <summary>
/// Base for a curse trigger that holds a spell name and a reuse flag; subclasses decide from the
/// game model when it fires.
/// </summary>
public abstract class AbstractCurseSpawnStruct
{
    public AbstractCurseSpawnStruct(string spellNameIn, bool reusableIn=true)
    {
        // The suffix is appended, so "FOO" is stored as "FOO_SINGLE_PLAYER".
        spellName = spellNameIn + "_SINGLE_PLAYER";
        reusable = reusableIn;
    }

    public string spellName
    {
        get;
        private set;
    }
    public bool reusable
    {
        get;
        private set;
    }

    public abstract bool Evaluate(GameModel model);

    public virtual bool EvaluateReUse(GameModel model)
    {
        return false;
    }
}
