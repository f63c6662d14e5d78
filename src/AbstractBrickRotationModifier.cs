/// <summary>
/// Base of the modifiers that hold the brick's rotation. It follows the brick's ShakeModifier:
/// _shaking is true while one is on the brick, and _ShakeAdded runs when one is applied.
/// </summary>
public abstract class AbstractBrickRotationModifier : AbstractBrickModifier
{
	protected bool _shaking;

	protected AbstractBrickRotationModifier() : base(null)
	{
	}

	public override void Apply()
	{
		_shaking = _brick.HasModifier<ShakeModifier>();
		_brick.modifierApply += _HandleModifierApply;
		_brick.modifierRemove += _HandleModifierRemove;
	}

	public override void Cleanup()
	{
		if (_brick != null)
		{
			_brick.modifierApply -= _HandleModifierApply;
			_brick.modifierRemove -= _HandleModifierRemove;
		}
	}

	protected virtual void _ShakeAdded()
	{
	}

	private void _HandleModifierApply(AbstractBrickModifier modifier)
	{
		if (modifier is ShakeModifier)
		{
			_shaking = true;
			_ShakeAdded();
		}
	}

	private void _HandleModifierRemove(AbstractBrickModifier modifier, int index)
	{
		if (modifier is ShakeModifier)
		{
			_shaking = _brick.HasModifier<ShakeModifier>();
		}
	}
}
