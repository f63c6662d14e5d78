/*
 * Fills BrickHelper's three static name tables for normal bricks, mystery bricks and roofs, then
 * calls GetBrickPrefabs.
 */
using UnityEngine;

public class InitBricksCommand : AbstractCommand
{
    public InitBricksCommand() : base(null, null)
    {
    }

    public override void Execute()
    {
        BrickHelper.NORMAL_BRICKS       = new string[] { "BRICK_I", "BRICK_O", "BRICK_T", "BRICK_J", "BRICK_L", "BRICK_S", "BRICK_Z" };
        BrickHelper.MYSTERY_BRICKS      = new string[] { "BRICK_MYSTERY_01", "BRICK_MYSTERY_02", "BRICK_MYSTERY_03" };
        BrickHelper.ROOFS               = new string[] { "ROOF_01", "ROOF_02" };

        // This call comes after the three arrays are assigned, so it runs with the new name lists
        // in place.
        BrickHelper.GetBrickPrefabs();

        this._CommandDone(Info.SUCCESS, null);
    }
}
