using DG.Tweening;
using UnityEngine;

/// <summary>
/// Raises the rival's tower scenery from below the view into its place, or puts it there at once
/// when the introduction is skipped.
/// </summary>
public class MoveTowerInEffect : AbstractEffect
{
	private const float _DISTANCE = 20f;
	private const float _TIME = 1f;

	private TowerScenery _towerScenery;
	private bool _skip;
	private Tweener _tweener;

	public MoveTowerInEffect(TowerScenery towerScenery, bool skip) : base()
	{
		_towerScenery = towerScenery;
		_skip = skip;
	}

	public override AbstractEffect Clone()
	{
		return new MoveTowerInEffect(_towerScenery, _skip);
	}

	protected override void _Start()
	{
		if (_skip || !_towerScenery.hasGameObject)
		{
			_CompleteAndFinish();
			return;
		}

		Vector3 target = _towerScenery.localPosition;
		_towerScenery.localPosition = target - new Vector3(0f, _DISTANCE);
		_tweener = DOTween.To(() => _towerScenery.localPosition, x => _towerScenery.localPosition = x, target, _TIME)
			.SetEase(Ease.OutBack)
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
