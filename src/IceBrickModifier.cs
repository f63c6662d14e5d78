/*
 * Turns a brick into ice. Apply plays a spawn sound, adds a collision-sound component with four
 * ice placement sounds, switches the graphic to an ice version and starts listening to the brick.
 * `_UpdateGraphic` picks a petrified ice pack when a PetrifyBrickModifier is present and that
 * resource exists. Failing that it uses the plain ice pack, and it falls back to the "ICE_ON"
 * material keyword when neither exists. Graphic changes and newly applied modifiers re-run this
 * choice. The first makePhysical swaps in the ice physics material.
 */
using UnityEngine;

public class IceBrickModifier : AbstractBrickModifier
{
    public IceBrickModifier() : base(null)
    {

    }

    public override void Cleanup()
    {
        if (_brick != null)
        {
            _brick.updateGraphic -= _HandleGraphicChanged;
            _brick.makePhysical -= _HandleMakePhysical;
            _brick.modifierApply -= _HandleModifierApplied;
        }
    }

    public override void Apply()
    {
        new AudioEffect("SFX_SPAWN_ICE_BRICK").Start();

        CollisionSoundBehaviour collisionSoundBehaviour = _brick.gameObject.AddComponent<CollisionSoundBehaviour>();
        string[] resources = new string[]{"SFX_BRICK_PLACED_ICE_1","SFX_BRICK_PLACED_ICE_2","SFX_BRICK_PLACED_ICE_3","SFX_BRICK_PLACED_ICE_4"};
        collisionSoundBehaviour.resources = resources;

        _UpdateGraphic();
        _brick.updateGraphic += _HandleGraphicChanged;
        _brick.makePhysical += _HandleMakePhysical;
        _brick.modifierApply += _HandleModifierApplied;
        _OnComplete();
    }

    private void _UpdateGraphic()
    {
        // The handler is detached while the graphic is swapped, so the UpdateGraphic call below is
        // not handled again by this modifier.
        _brick.updateGraphic -= _HandleGraphicChanged;
        if (_brick.HasModifier<PetrifyBrickModifier>() && Singleton<ResourceManager>.instance.ResourceExists(_brick.resourceId + "_PETRIFIED_ICE_PACK"))
        {
            _brick.UpdateGraphic(_brick.resourceId + "_PETRIFIED_ICE_PACK");
        }
        else if (Singleton<ResourceManager>.instance.ResourceExists(_brick.resourceId + "_ICE_PACK"))
        {
            _brick.UpdateGraphic(_brick.resourceId + "_ICE_PACK");
        }
        else
        {
            _brick.EnableMaterialKeyword("ICE_ON");
        }
        _brick.updateGraphic += _HandleGraphicChanged;
    }

    public override AbstractBrickModifier Clone()
    {
        return new IceBrickModifier();
    }

    private void _HandleGraphicChanged(Brick brick, string resourceId)
    {
        _UpdateGraphic();
    }

    private void _HandleMakePhysical(Brick brick)
    {
        // One-shot: the ice physics material is set the first time the brick becomes physical, and
        // the handler is detached first.
        _brick.makePhysical -= _HandleMakePhysical;
        var physicsMaterialIce = (PhysicsMaterial2D)Singleton<ResourceManager>.instance.GetRawByName("ICE_PHYSICS_MATERIAL");
        _brick.physicsMaterial = physicsMaterialIce;
    }

    /// <summary>
    /// Re-choosing here lets a Petrify modifier applied after the ice switch the brick to the
    /// petrified ice graphic.
    /// </summary>
    private void _HandleModifierApplied(AbstractBrickModifier obj)
    {
        _UpdateGraphic();
    }
}
