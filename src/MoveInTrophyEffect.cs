/*
 * Hides a trophy at construction. _Start then pops it from 40% scale to full size over 0.6 s with
 * an elastic ease on unscaled time, and the effect finishes when that tween ends.
 */
using DG.Tweening;
using UnityEngine;

public class MoveInTrophyEffect : AbstractEffect
{
	private GameObject _trophy;

	public MoveInTrophyEffect(GameObject trophy) : base()
	{
		_trophy = trophy;
		_trophy.transform.localScale = Vector3.zero;
	}

	protected override void _Cleanup()
	{
		DoTweenUtil.CleanupTweens(this);
	}

	public override AbstractEffect Clone()
	{
		return new MoveInTrophyEffect(_trophy);
	}

	protected override void _Start()
	{
		_trophy.transform.localScale = Vector3.one * 0.4f;
		DoTweenUtil.AddTween(this, _trophy.transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutElastic).OnComplete(_HandleTrophyIn).SetUpdate(true));
	}

	private void _HandleTrophyIn()
	{
		_CompleteAndFinish();
	}
}
