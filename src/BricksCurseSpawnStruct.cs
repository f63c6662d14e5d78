/// <summary>
/// Fires its curse once the bricks-spawned count read from the game model reaches the configured
/// number.
/// </summary>
public class BricksCurseSpawnStruct : AbstractCurseSpawnStruct
{
    private int _bricks;

    public BricksCurseSpawnStruct(int bricks, string spellNameIn) : base(spellNameIn)
    {
        _bricks = bricks;
    }

    public override bool Evaluate(GameModel model)
    {
        var bricksSpawnedModel = model.GetDataModel<BricksSpawnedModel>("BRICKS_SPAWNED");
        // The test is inclusive, so with _bricks at 20 it fires on the 20th brick.
        if (bricksSpawnedModel.value >= _bricks)
        {
            return true;
        }
        return false;
    }
}
