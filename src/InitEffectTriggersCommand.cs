/*
 * Builds an effect for each game or wizard event and registers it with EffectTriggerManager under
 * that event. Most events wrap a ParallelEffect or SequenceEffect holding an array of
 * AbstractEffects in a trigger class for that event. The wizard audio events wrap one speech
 * effect directly. The same effect classes recur with different arguments, so one event's feedback
 * can change without touching the others.
 */
using UnityEngine;

public class InitEffectTriggersCommand : AbstractCommand
{
    public InitEffectTriggersCommand() : base(null, null)
    {
    }

    public override void Execute()
    {
        // The manager is fetched once and reused for every registration.
        EffectTriggerManager effectTriggerManager = Singleton<EffectTriggerManager>.instance;

        // Placement combines dust, wizard action, shake, gravel and sound. It uses
        // BrickPlacedCameraShakeEffect, while the other events use plain CameraShakeEffect.
        effectTriggerManager.RegisterEffectTrigger(Events.BRICK_PLACED, new BrickPlacedEffectTrigger(
            new ParallelEffect(new AbstractEffect[]
            {
                new BrickImpactDustEffect(),
                new WizardActionEffect(),
                new BrickPlacedCameraShakeEffect(new Vector2(0.1f, 0.13f), 0.2f),
                new GravelEffect(),
                new BrickPlacedAudioEffect()
            })
        ));

        // Rotation only plays a sound, and nudging below only shakes the camera.
        effectTriggerManager.RegisterEffectTrigger(Events.BRICK_ROTATED, new BrickRotatedEffectTrigger(
            new ParallelEffect(new AbstractEffect[]
            {
                new BrickRotatedAudioEffect()
            })
        ));

        effectTriggerManager.RegisterEffectTrigger(Events.BRICK_NUDGED, new BrickNudgedEffectTrigger(
            new ParallelEffect(new AbstractEffect[]
            {
                new CameraShakeEffect(new Vector2(0.2f, 0.07f), 0.1f)
            })
        ));

        // Life loss uses a SequenceEffect, while placement uses a ParallelEffect, so the array
        // order here is what the sequence receives. It is the only trigger with a PS4 controller
        // sound.
        effectTriggerManager.RegisterEffectTrigger(Events.LIFE_LOST, new LifeLostEffectTrigger(
            new SequenceEffect(new AbstractEffect[]
            {
                new WizardStartleEffect(),
                new BrickLostParticleEffect("BRICK_LOST_EFFECT", 3f),
                new PS4ControllerAudioEffect("BRICK_LOST", 1f, 1f),
                new BlinkingCrossEffect(0.8f),
                new CameraShakeEffect(new Vector2(0.2f, 0.26f), 0.2f),
                new UpdateWizardHudHealthEffect(),
                new WizardShakeEffect(new Vector2(0.1f, 0.13f), 0.2f)
            })
        ));

        // Uses the same trigger class as LIFE_LOST but drops the startle and the PS4 sound. It
        // adds a random pick from four puzzle SFX names, the same list BRICK_LOST_PUZZLE uses.
        effectTriggerManager.RegisterEffectTrigger(Events.LIFE_LOST_PUZZLE, new LifeLostEffectTrigger(
            new SequenceEffect(new AbstractEffect[]
            {
                new BrickLostParticleEffect("BRICK_LOST_EFFECT_PUZZLE", 0f),
                new LocalRandomAudioEffect(new string[] { "SFX_BRICK_LOST_PUZZLE_1", "SFX_BRICK_LOST_PUZZLE_2", "SFX_BRICK_LOST_PUZZLE_3", "SFX_BRICK_LOST_PUZZLE_4" }, 1f, 0f, 0.95f, 1.05f),
                new BlinkingCrossEffect(0.8f),
                new CameraShakeEffect(new Vector2(0.2f, 0.26f), 0.2f),
                new UpdateWizardHudHealthEffect(),
                new WizardShakeEffect(new Vector2(0.1f, 0.13f), 0.2f)
            })
        ));

        // A plain lost brick only shows the mist particle.
        effectTriggerManager.RegisterEffectTrigger(Events.BRICK_LOST, new BrickLostEffectTrigger(
            new SequenceEffect(new AbstractEffect[]
            {
                new BrickLostParticleEffect("BRICK_LOST_EFFECT_MIST", 3f)
            })
        ));

        // The multiplayer puzzle case has its own trigger class. It only shakes the camera, with a
        // third argument of 0.4f where the other lost-brick shakes use 0.2f.
        effectTriggerManager.RegisterEffectTrigger(Events.BRICK_LOST_MP_PUZZLE, new BrickLostPuzzleEffectTrigger(
            new SequenceEffect(new AbstractEffect[]
            {
                new CameraShakeEffect(new Vector2(0.2f, 0.26f), 0.4f)
            })
        ));

        // The single-player puzzle variant keeps BrickLostEffectTrigger but swaps in the puzzle
        // particle and the random puzzle sounds.
        effectTriggerManager.RegisterEffectTrigger(Events.BRICK_LOST_PUZZLE, new BrickLostEffectTrigger(
            new SequenceEffect(new AbstractEffect[]
            {
                new BrickLostPuzzleParticleEffect(),
                new LocalRandomAudioEffect(new string[] { "SFX_BRICK_LOST_PUZZLE_1", "SFX_BRICK_LOST_PUZZLE_2", "SFX_BRICK_LOST_PUZZLE_3", "SFX_BRICK_LOST_PUZZLE_4" }, 1f, 0f, 0.95f, 1.05f)
            })
        ));

        // The race variant passes a null effect name and 0 to BrickLostParticleEffect.
        effectTriggerManager.RegisterEffectTrigger(Events.BRICK_LOST_RACE, new BrickLostEffectTrigger(
            new SequenceEffect(new AbstractEffect[]
            {
                new BrickLostParticleEffect(null, 0),
                new CameraShakeEffect(new Vector2(0.2f, 0.26f), 0.2f)
            })
        ));

        // The generic EffectTriggerListener takes the event name again as its first argument,
        // unlike the event-specific trigger classes.
        effectTriggerManager.RegisterEffectTrigger(Events.PICKUP_SPELL, new EffectTriggerListener(Events.PICKUP_SPELL,
            new ParallelEffect(new AbstractEffect[]
            {
                new AudioEffect("SFX_PICKUP_SPELL", 1f, 0f, 1f),
                new UpdateWizardHudHealthEffect()
            })
        ));

        // Every spawn plays collision audio, a particle and a spawn sound together.
        effectTriggerManager.RegisterEffectTrigger(Events.BRICK_SPAWNED, new BrickSpawnedEffectTrigger(
            new ParallelEffect(new AbstractEffect[]
            {
                new CollisionAudioEffect(),
                new BrickSpawnedParticleEffect(),
                new LocalAudioEffect("SFX_BRICK_SPAWN", 0.5f, 0.15f)
            })
        ));

        // A spawned roof stops effects of type "MUSIC" and starts the finish track plus a drum
        // roll on the current brick.
        effectTriggerManager.RegisterEffectTrigger(Events.ROOF_SPAWNED, new RoofSpawnedEffectTrigger(
            new ParallelEffect(new AbstractEffect[]
            {
                new BrickSpawnedParticleEffect(),
                new MusicStopByTypeEffect("MUSIC"),
                new MusicPlayEffect("SFX_FINISH_TOWER", null, 1f, true, 0f, false),
                new CurrentBrickAudioEffect("SFX_DRUM_ROLL", 1f, 0f, 1f)
            })
        ));

        // The placed roof plays MUSIC_WIN with "MUSIC" as its second argument, the same type
        // string ROOF_SPAWNED stops. The cheer sits in a nested SequenceEffect given false as an
        // extra argument.
        effectTriggerManager.RegisterEffectTrigger(Events.ROOF_PLACED, new RoofPlacedEffectTrigger(
            new ParallelEffect(new AbstractEffect[]
            {
                new TimedControllerRumbleEffect(255, 255, 1.5f),
                new BrickImpactDustEffect(),
                new WizardActionEffect(),
                new CameraShakeEffect(new Vector2(0.2f, 0.26f), 0.3f),
                new GravelEffect(),
                new LocalAudioEffect("SFX_BRICK_PLACED_HEAVY", 1f, 0f, 1f),
                new MusicPlayEffect("STINGER_WIN", null, 1f, true, 0f, false),
                new MusicPlayEffect("MUSIC_WIN", "MUSIC", 1f, true, 1.8818f, true),
                new SequenceEffect(new AbstractEffect[]
                {
                    new WizardCheerEffect()
                }, false)
            })
        ));

        // Each wizard audio trigger passes one WizardState name to both the trigger and its
        // WizardSpeechEffect, so the state heard matches the state entered.
        effectTriggerManager.RegisterEffectTrigger(Events.WIZARD_STARTLE_AUDIO, new WizardStateEnterEffectTrigger(WizardState.STARTLE.ToString(),
            new WizardSpeechEffect(WizardState.STARTLE.ToString())
        ));

        effectTriggerManager.RegisterEffectTrigger(Events.WIZARD_LAUGH_AUDIO, new WizardStateEnterEffectTrigger(WizardState.LAUGH.ToString(),
            new WizardSpeechEffect(WizardState.LAUGH.ToString())
        ));

        effectTriggerManager.RegisterEffectTrigger(Events.WIZARD_LAUGH_EVIL_AUDIO, new WizardStateEnterEffectTrigger(WizardState.LAUGH_EVIL.ToString(),
            new WizardSpeechEffect(WizardState.LAUGH_EVIL.ToString())
        ));

        effectTriggerManager.RegisterEffectTrigger(Events.WIZARD_LAUGH_HARD_AUDIO, new WizardStateEnterEffectTrigger(WizardState.LAUGH_HARD.ToString(),
            new WizardSpeechEffect(WizardState.LAUGH_HARD.ToString())
        ));

        effectTriggerManager.RegisterEffectTrigger(Events.WIZARD_CHEER_AUDIO, new WizardStateEnterEffectTrigger(WizardState.CHEER.ToString(),
            new WizardSpeechEffect(WizardState.CHEER.ToString())
        ));
        // ACTION and CAST_SELF follow the same pattern as the five above.
        effectTriggerManager.RegisterEffectTrigger(Events.WIZARD_ACTION_AUDIO, new WizardStateEnterEffectTrigger(WizardState.ACTION.ToString(),
            new WizardSpeechEffect(WizardState.ACTION.ToString())
        ));

        effectTriggerManager.RegisterEffectTrigger(Events.WIZARD_CAST_SELF_AUDIO, new WizardStateEnterEffectTrigger(WizardState.CAST_SELF.ToString(),
            new WizardSpeechEffect(WizardState.CAST_SELF.ToString())
        ));

        // Reports the command as finished with Info.SUCCESS.
        this._CommandDone(Info.SUCCESS, null);
    }
}
