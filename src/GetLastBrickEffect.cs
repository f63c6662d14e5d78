/// <summary>
/// Puts the last brick placed on the board's tower in the effect pipe as "BRICK" for the effects
/// after it (null while the tower holds no brick); ends at once.
/// </summary>
public class GetLastBrickEffect : AbstractEffect, ITowerInjectable, IEffectPipeInjectable
{
	private Tower _tower;
	private EffectPipe _effectPipe;

	public GetLastBrickEffect() : base()
	{
	}

	public void SetTower(Tower tower)
	{
		_tower = tower;
	}

	public void SetEffectPipe(EffectPipe effectPipe)
	{
		_effectPipe = effectPipe;
	}

	public override AbstractEffect Clone()
	{
		return new GetLastBrickEffect();
	}

	protected override void _Start()
	{
		_effectPipe.SetObject("BRICK", _tower != null ? _tower.GetLastBrick() : null);
		_CompleteAndFinish();
	}
}
