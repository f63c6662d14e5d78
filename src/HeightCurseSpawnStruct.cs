/// <summary>
/// Fires its curse when the tower height reaches a set value, and allows reuse once the tower falls
/// at least two units below that value.
/// </summary>
public class HeightCurseSpawnStruct : AbstractCurseSpawnStruct
{
    private const int _RE_USE_THRESHOLD = 2;

    private float _height;

    public HeightCurseSpawnStruct(float height, string spellNameIn, bool reusableIn = true) : base(spellNameIn, reusableIn)
    {
        _height = height;
    }

    public override bool Evaluate(GameModel model)
    {
        var heightModel = model.GetDataModel<TowerHeightModel>("TOWER_HEIGHT");
        if (heightModel.value >= _height)
        {
            return true;
        }
        return false;
    }

    public override bool EvaluateReUse(GameModel model)
    {
        var heightModel = model.GetDataModel<TowerHeightModel>("TOWER_HEIGHT");
        // For example, with a height of 10 it fires at 10 or more and becomes reusable again at 8
        // or less.
        if (heightModel.value <= _height-_RE_USE_THRESHOLD)
        {
            return true;
        }
        return false;
    }
}
