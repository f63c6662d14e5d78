/*
 * Registers four brick packs by name, then attaches a behaviour to six pack names through the same
 * BrickPackManager singleton. Behaviours are keyed by pack name and are not limited to packs added
 * here. Three of those names are the ones InitDLCCommand ties to DLC packs.
 */
using UnityEngine;

public class InitBrickPackManagerCommand : AbstractCommand
{
    public InitBrickPackManagerCommand() : base(null, null)
    {
    }

    public override void Execute()
    {
        Singleton<BrickPackManager>.instance.AddBrickPack("_DEFAULT_PACK");
        Singleton<BrickPackManager>.instance.AddBrickPack("_CHRISTMAS_PACK");
        Singleton<BrickPackManager>.instance.AddBrickPack("_SPRING_PACK");
        Singleton<BrickPackManager>.instance.AddBrickPack("_HALLOWEEN_PACK");
        // _DIAMOND_PACK, _HOLOGRAM_PACK and _GALAXY_PACK get behaviours here without an
        // AddBrickPack call.
        Singleton<BrickPackManager>.instance.RegisterBrickPackBehaviour("_DIAMOND_PACK", new ApplyModifierBrickPackBehaviour<DiamondBrickModifier>());
        Singleton<BrickPackManager>.instance.RegisterBrickPackBehaviour("_CHRISTMAS_PACK", new ApplyModifierBrickPackBehaviour<ChristmasBrickModifier>());
        Singleton<BrickPackManager>.instance.RegisterBrickPackBehaviour("_HOLOGRAM_PACK", new ApplyModifierBrickPackBehaviour<HologramBrickModifier>());
        // Galaxy gets its own behaviour class instead of the generic modifier wrapper.
        Singleton<BrickPackManager>.instance.RegisterBrickPackBehaviour("_GALAXY_PACK", new GalaxyBrickPackBehaviour());
        // The Halloween registration below uses the OnSpawn variant of the wrapper, unlike spring
        // and Christmas.
        Singleton<BrickPackManager>.instance.RegisterBrickPackBehaviour("_SPRING_PACK", new ApplyModifierBrickPackBehaviour<EasterBrickModifier>());

        // halloween pack
        Singleton<BrickPackManager>.instance.RegisterBrickPackBehaviour("_HALLOWEEN_PACK", new ApplyModifierBrickPackBehaviourOnSpawn<HalloweenBrickModifier>());
        // Reports the command as finished with Info.SUCCESS.
        this._CommandDone(Info.SUCCESS, null);
    }
}
