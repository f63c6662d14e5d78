using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The placed parts of one board standing on its floor. It keeps the height (the highest top of
/// the parts counted for height, never below the floor's 0) and the brick count, and drops the
/// parts its remove checker reports as fallen away.
/// </summary>
public class Tower : IUpdatable, IFixedUpdatable, ICleanup
{
	public event Action<TowerPart> towerPartAdded;
	/// <summary>
	/// Raised with the part and whether it counts as a lost brick.
	/// </summary>
	public event Action<TowerPart, bool> towerPartRemoved;
	public event Action<TowerPart> towerPartSplash;

	public TowerPartRemoveChecker towerPartRemoveChecker;
	public Floor floor;

	private Dictionary<TowerPart, bool> _partsToRemove = new Dictionary<TowerPart, bool>();

	public Tower()
	{
		towerParts = new List<TowerPart>();
	}

	public List<TowerPart> towerParts { get; private set; }

	public float height { get; private set; }

	public int brickCount
	{
		get
		{
			int count = 0;
			foreach (TowerPart towerPart in towerParts)
			{
				if (towerPart is Brick)
				{
					count++;
				}
			}
			return count;
		}
	}

	public void AddTowerPart(TowerPart towerPart)
	{
		if (towerParts.Contains(towerPart))
		{
			return;
		}

		towerParts.Add(towerPart);
		towerPart.SetTag(Brick.TOWER_TAG);
		towerPart.towerPartSplash += _HandleTowerPartSplash;

		if (towerPart is Brick)
		{
			(towerPart as Brick).BrickAddedToTower();
		}

		_UpdateHeight();

		if (towerPartAdded != null)
		{
			towerPartAdded(towerPart);
		}
	}

	/// <summary>
	/// Takes the part out of the tower; removeTowerPart also removes the part from the game.
	/// </summary>
	public void RemoveTowerPart(TowerPart towerPart, bool removeTowerPart, bool countBrickLost)
	{
		bool wasInTower = towerParts.Remove(towerPart);
		if (wasInTower)
		{
			towerPart.towerPartSplash -= _HandleTowerPartSplash;
		}

		if (removeTowerPart && towerPart.hasGameObject)
		{
			towerPart.Remove(countBrickLost);
		}

		if (wasInTower)
		{
			_UpdateHeight();

			if (towerPartRemoved != null)
			{
				towerPartRemoved(towerPart, countBrickLost);
			}
		}
	}

	/// <summary>
	/// Removes the part from the tower and the game on the next Update, out of any running loop.
	/// </summary>
	public void RemoveTowerPartInNextUpdate(TowerPart towerPart, bool countBrickLost)
	{
		_partsToRemove[towerPart] = countBrickLost;
	}

	public Brick GetLastBrick()
	{
		for (int i = towerParts.Count - 1; i >= 0; i--)
		{
			if (towerParts[i] is Brick)
			{
				return (Brick)towerParts[i];
			}
		}
		return null;
	}

	public List<TowerPart> GetPartsAboveTresshold(float y)
	{
		List<TowerPart> result = new List<TowerPart>();
		foreach (TowerPart towerPart in towerParts)
		{
			if (towerPart.hasGameObject && towerPart.top > y)
			{
				result.Add(towerPart);
			}
		}
		return result;
	}

	/// <summary>
	/// The parts whose colliders touch or overlap the brick's.
	/// </summary>
	public List<TowerPart> GetTowerPartsTouching(Brick brick)
	{
		const float touchMargin = 0.1f;
		List<TowerPart> result = new List<TowerPart>();
		if (brick.colliders == null)
		{
			return result;
		}

		foreach (TowerPart towerPart in towerParts)
		{
			if (towerPart == brick || towerPart.colliders == null)
			{
				continue;
			}

			if (_CollidersTouch(brick.colliders, towerPart.colliders, touchMargin))
			{
				result.Add(towerPart);
			}
		}
		return result;
	}

	/// <summary>
	/// The rect (in game world space) around the parts whose bottom lies below maxY, leaving out
	/// falling parts when excludeFalling is set. Returns false when no part counts.
	/// </summary>
	public bool GetTowerRect(out Rect towerRect, float maxY, bool excludeFalling)
	{
		float xMin = float.MaxValue;
		float xMax = float.MinValue;
		float yMin = float.MaxValue;
		float yMax = float.MinValue;
		bool found = false;

		foreach (TowerPart towerPart in towerParts)
		{
			if (!towerPart.hasGameObject || towerPart.bottom > maxY || (excludeFalling && towerPart.isFalling))
			{
				continue;
			}

			found = true;
			xMin = Mathf.Min(xMin, towerPart.x - towerPart.width / 2f);
			xMax = Mathf.Max(xMax, towerPart.x + towerPart.width / 2f);
			yMin = Mathf.Min(yMin, towerPart.bottom);
			yMax = Mathf.Max(yMax, towerPart.top);
		}

		towerRect = found ? new Rect(xMin, yMin, xMax - xMin, yMax - yMin) : new Rect();
		return found;
	}

	/// <summary>
	/// Holds every brick still where it is, as for the roof and the end of a round.
	/// </summary>
	public void StopPhysics()
	{
		foreach (TowerPart towerPart in towerParts)
		{
			if (towerPart is Brick && towerPart.hasGameObject)
			{
				(towerPart as Brick).solid = true;
			}
		}
	}

	public void Update()
	{
		if (_partsToRemove.Count > 0)
		{
			Dictionary<TowerPart, bool> partsToRemove = _partsToRemove;
			_partsToRemove = new Dictionary<TowerPart, bool>();
			foreach (KeyValuePair<TowerPart, bool> part in partsToRemove)
			{
				RemoveTowerPart(part.Key, true, part.Value);
			}
		}

		if (floor != null)
		{
			floor.Update();
		}

		TowerPart[] parts = towerParts.ToArray();
		foreach (TowerPart towerPart in parts)
		{
			towerPart.Update();
		}

		if (towerPartRemoveChecker != null)
		{
			foreach (TowerPart towerPart in parts)
			{
				if (towerParts.Contains(towerPart) && towerPartRemoveChecker.CheckTowerPart(towerPart))
				{
					RemoveTowerPart(towerPart, true, true);
				}
			}
		}

		_UpdateHeight();
	}

	public void FixedUpdate()
	{
		foreach (TowerPart towerPart in towerParts.ToArray())
		{
			towerPart.FixedUpdate();
		}
	}

	public void Cleanup()
	{
		foreach (TowerPart towerPart in towerParts)
		{
			towerPart.towerPartSplash -= _HandleTowerPartSplash;
		}
		_partsToRemove.Clear();
	}

	private void _UpdateHeight()
	{
		float top = 0f;
		foreach (TowerPart towerPart in towerParts)
		{
			if (towerPart.hasGameObject && !towerPart.ignoreInHeightCalculations && !towerPart.isFalling)
			{
				top = Mathf.Max(top, towerPart.top);
			}
		}
		height = top;
	}

	private static bool _CollidersTouch(Collider2D[] a, Collider2D[] b, float margin)
	{
		foreach (Collider2D colliderA in a)
		{
			if (colliderA == null)
			{
				continue;
			}

			Bounds boundsA = colliderA.bounds;
			foreach (Collider2D colliderB in b)
			{
				if (colliderB == null)
				{
					continue;
				}

				Bounds boundsB = colliderB.bounds;
				if (boundsA.min.x - margin <= boundsB.max.x && boundsA.max.x + margin >= boundsB.min.x
					&& boundsA.min.y - margin <= boundsB.max.y && boundsA.max.y + margin >= boundsB.min.y)
				{
					return true;
				}
			}
		}
		return false;
	}

	private void _HandleTowerPartSplash(TowerPart towerPart)
	{
		if (towerPartSplash != null)
		{
			towerPartSplash(towerPart);
		}
	}
}
