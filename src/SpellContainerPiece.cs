using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// One coloured piece of a spell line. Its colour runs through the line colours over time; once the
/// line is collected it flies to the spell icon (moveStart, moveDone) and hides.
/// </summary>
public class SpellContainerPiece : IUpdatable, ICleanup
{
	private const float _COLOR_SPEED = 0.5f;
	private const float _DELAY_PER_UNIT = 0.03f;
	private const float _MOVE_TIME = 0.4f;

	private GameObject _gameObject;
	private SpriteRenderer[] _renderers;
	private float _colorIndex;
	private Tweener _tweener;

	public SpellContainerPiece(GameObject gameObject, float colorIndex)
	{
		_gameObject = gameObject;
		_colorIndex = colorIndex;
		_renderers = gameObject.GetComponentsInChildren<SpriteRenderer>();
		_UpdateColor();
	}

	public event Action<SpellContainerPiece> moveStart;
	public event Action<SpellContainerPiece> moveDone;

	public float x
	{
		get { return _gameObject.transform.localPosition.x; }
		set
		{
			Vector3 position = _gameObject.transform.localPosition;
			position.x = value;
			_gameObject.transform.localPosition = position;
		}
	}

	public void Update()
	{
		_colorIndex = (_colorIndex + Time.deltaTime * _COLOR_SPEED) % 1f;
		_UpdateColor();
	}

	/// <summary>
	/// Pieces further from the hit point start later, so the line folds up from there.
	/// </summary>
	public void StartAnimation(Vector3 collisionPoint, Vector3 targetPosition)
	{
		float delay = Mathf.Abs(_gameObject.transform.position.x - collisionPoint.x) * _DELAY_PER_UNIT;
		_tweener = _gameObject.transform.DOMove(targetPosition, _MOVE_TIME)
			.SetDelay(delay)
			.SetEase(Ease.InOutQuad)
			.OnStart(_OnMoveStart)
			.OnComplete(_OnMoveDone);
	}

	public void Cleanup()
	{
		if (_tweener != null && _tweener.IsActive())
		{
			_tweener.Kill();
		}
		_tweener = null;
	}

	private void _UpdateColor()
	{
		Color color = LineSpellContainer._COLORS[(int)(_colorIndex * LineSpellContainer._COLORS.Length) % LineSpellContainer._COLORS.Length];
		foreach (SpriteRenderer spriteRenderer in _renderers)
		{
			spriteRenderer.color = color;
		}
	}

	private void _OnMoveStart()
	{
		if (moveStart != null)
		{
			moveStart(this);
		}
	}

	private void _OnMoveDone()
	{
		_gameObject.SetActive(false);
		if (moveDone != null)
		{
			moveDone(this);
		}
	}
}
