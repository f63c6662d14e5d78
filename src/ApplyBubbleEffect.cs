using UnityEngine;

/// <summary>
/// Puts a bubble on the pipe's BRICK: a PreBubbleBrickModifier over the board's tower that fades
/// the bubble in and then lifts the brick. The bubble is sized to the brick as its pop is (2 to 4
/// units, one of three looks). Ends at once.
/// </summary>
public class ApplyBubbleEffect : AbstractEffect, IEffectPipeInjectable, ITowerInjectable, IGameControllerInjectable
{
	private const float _DELAY = 2f;

	private EffectPipe _effectPipe;
	private Tower _tower;
	private AbstractGameController _gameController;

	public ApplyBubbleEffect() : base()
	{
	}

	public void SetEffectPipe(EffectPipe effectPipe)
	{
		_effectPipe = effectPipe;
	}

	public void SetTower(Tower tower)
	{
		_tower = tower;
	}

	public void SetGameController(AbstractGameController gameController)
	{
		_gameController = gameController;
	}

	public override AbstractEffect Clone()
	{
		return new ApplyBubbleEffect();
	}

	protected override void _Start()
	{
		Brick brick = _effectPipe.GetObject<Brick>("BRICK");
		if (brick != null && !brick.HasModifier<PreBubbleBrickModifier>() && !brick.HasModifier<BubbleBrickModifier>())
		{
			int size = Mathf.RoundToInt(Mathf.Max(brick.width / brick.scale, brick.height / brick.scale));
			size = Mathf.Max(Mathf.Min(size, 4), 2);
			PreBubbleBrickModifier modifier = new PreBubbleBrickModifier(_DELAY, _tower, "BUBBLE" + size + "_" + Random.Range(1, 4));
			_gameController.Inject(modifier);
			brick.ApplyModifier(modifier);
		}
		_CompleteAndFinish();
	}
}
