/*
 * Turns on debug aids from Settings.debug, and only when debug is enabled.
 */
using UnityEngine;

public class InitDebugCommand : AbstractCommand
{
    public InitDebugCommand() : base(null, null)
    {
    }

    public override void Execute()
    {
        // Nothing changes when debug is off, even if fpsCounter or audioDisabled is set.
        if (Settings.debug.enabled)
        {
            // This flag can only switch the counter on, never off.
            if (Settings.debug.fpsCounter == true)
            {
                MonoBehaviourSingleton<FPSTracker>.instance.showFpsCounter = true;
            }

            // Mutes all four audio channels, including the PS4 sfx one. None is unmuted here, so
            // clearing the flag leaves any earlier mute state as it was.
            if (Settings.debug.audioDisabled == true)
            {
                MonoBehaviourSingleton<AudioManager>.instance.musicMuted = true;
                MonoBehaviourSingleton<AudioManager>.instance.ambientMuted = true;
                MonoBehaviourSingleton<AudioManager>.instance.sfxMuted = true;
                MonoBehaviourSingleton<AudioManager>.instance.ps4SfxMuted = true;
            }
        }

        this._CommandDone(Info.SUCCESS, null);
    }
}
