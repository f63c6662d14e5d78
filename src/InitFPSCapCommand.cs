/*
 * Copies Settings.game.targetFrameRate into Unity's Application.targetFrameRate, then reports
 * success.
 */
using UnityEngine;

public class InitFPSCapCommand : AbstractCommand
{
    public InitFPSCapCommand() : base(null, null)
    {
    }

    public override void Execute()
    {
        Application.targetFrameRate = Settings.game.targetFrameRate;

        this._CommandDone(Info.SUCCESS, null);
    }
}
