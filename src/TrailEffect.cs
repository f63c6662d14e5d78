using DG.Tweening;
using UnityEngine;

/// <summary>
/// One copy of a brick's graphic left behind as a trail: it starts at alpha and fades out over
/// time from the moment it is made, then completes; Cleanup destroys the copy.
/// </summary>
public class TrailEffect : AbstractEffect
{
	private GameObject _graphic;
	private Tweener _tweener;
	private SpriteRenderer[] _renderers;

	public TrailEffect(GameObject graphic, float time, float alpha, bool ignoreTimeScale) : base()
	{
		_graphic = graphic;
		_renderers = graphic.GetComponentsInChildren<SpriteRenderer>();
		_SetAlpha(alpha);
		_tweener = DOTween.To(_SetAlpha, alpha, 0f, time).SetUpdate(ignoreTimeScale).OnComplete(_CompleteAndFinish);
	}

	protected override void _Cleanup()
	{
		if (_tweener != null && _tweener.IsActive())
		{
			_tweener.Kill();
		}
		_tweener = null;
		if (_graphic != null)
		{
			GameObject.Destroy(_graphic);
			_graphic = null;
		}
	}

	private void _SetAlpha(float alpha)
	{
		foreach (SpriteRenderer spriteRenderer in _renderers)
		{
			Color color = spriteRenderer.color;
			color.a = alpha;
			spriteRenderer.color = color;
		}
	}
}
