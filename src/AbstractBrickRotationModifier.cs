/// <summary>
/// Base of the modifiers that take the brick's rotation from the player: the board's brick control
/// does not rotate while the brick falls. It follows the brick's ShakeModifier: _shaking is true
/// while one is on the brick, and _ShakeAdded runs when one is applied.
/// </summary>
public abstract class AbstractBrickRotationModifier : AbstractBrickModifier, IBrickControlInjectable
{
	protected bool _shaking;

	private BrickControl _brickControl;
	private bool _holdingRotation;

	protected AbstractBrickRotationModifier() : base(null)
	{
	}

	public void SetBrickControl(BrickControl brickControl)
	{
		_brickControl = brickControl;
	}

	public override void Apply()
	{
		_shaking = _brick.HasModifier<ShakeModifier>();
		_brick.modifierApply += _HandleModifierApply;
		_brick.modifierRemove += _HandleModifierRemove;

		if (_brickControl != null && !_brick.physical)
		{
			_holdingRotation = true;
			_brickControl.allowRotate = false;
			_brick.makePhysical += _HandleMakePhysical;
		}
	}

	public override void Cleanup()
	{
		if (_brick != null)
		{
			_brick.modifierApply -= _HandleModifierApply;
			_brick.modifierRemove -= _HandleModifierRemove;
		}
		_ReleaseRotation();
	}

	protected virtual void _ShakeAdded()
	{
	}

	/// <summary>
	/// The control gets its rotation back once the brick lands or the modifier goes.
	/// </summary>
	private void _ReleaseRotation()
	{
		if (_holdingRotation)
		{
			_holdingRotation = false;
			_brick.makePhysical -= _HandleMakePhysical;
			_brickControl.allowRotate = true;
		}
	}

	private void _HandleMakePhysical(Brick brick)
	{
		_ReleaseRotation();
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
