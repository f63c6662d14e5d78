/*
 * Tweens the brick stored under "BRICK" in the effect pipe from its current local position to the
 * gameplay controller's brick spawn height over _TIME seconds, changing only y. Both setters must
 * run before _Start. If the brick, its game object or the controller is missing, the effect
 * completes and finishes at once. _Cleanup kills a tween that is still running, so it stops
 * writing to the brick.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Lifts the pipe's BRICK back up to the brick spawn height of the board, then ends.
/// </summary>
public class MoveBrickToTopEffect : AbstractEffect, IEffectPipeInjectable, IGamePlayControllerInjectable
{
	private const float _TIME = 0.5f;

	private EffectPipe _effectPipe;
	private AbstractGamePlayController _gamePlayController;
	private Tweener _tweener;

	public MoveBrickToTopEffect() : base()
	{
	}

	public void SetEffectPipe(EffectPipe effectPipe)
	{
		_effectPipe = effectPipe;
	}

	public void SetGamePlayController(AbstractGamePlayController gamePlayController)
	{
		_gamePlayController = gamePlayController;
	}

	public override AbstractEffect Clone()
	{
		// The clone has no pipe and no controller; the setters must supply them to the copy again.
		return new MoveBrickToTopEffect();
	}

	protected override void _Start()
	{
		Brick brick = _effectPipe.GetObject<Brick>("BRICK");
		// Any missing piece ends the effect immediately instead of waiting on a tween that would
		// never start.
		if (brick == null || !brick.hasGameObject || _gamePlayController == null)
		{
			_CompleteAndFinish();
			return;
		}

		// Only y changes. For example, (3, 7, 0) with a spawn height of 20 ends at (3, 20, 0),
		// easing out so the movement slows near the end.
		Vector3 target = brick.localPosition;
		target.y = _gamePlayController.GetBrickSpawnHeight();
		_tweener = DOTween.To(() => brick.localPosition, x => brick.localPosition = x, target, _TIME)
			.SetEase(Ease.OutQuad)
			.OnComplete(_CompleteAndFinish);
	}

	protected override void _Cleanup()
	{
		if (_tweener != null && _tweener.IsActive())
		{
			_tweener.Kill();
		}
		_tweener = null;
	}
}
