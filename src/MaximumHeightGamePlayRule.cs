/*
 * Handles tower parts that rise above a height limit. While the rule is enabled, Update detaches
 * every part above maxY minus the camera offset. It keeps bricks as solid pieces with an undo
 * modifier and dissolves other parts with a laser effect, deleting them when the laser completes.
 * Update also runs before every brick spawn, and it ticks modifiers and lasers even while
 * disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class MaximumHeightGamePlayRule : AbstractGamePlayRule, ITowerInjectable, IGameModelInjectable, IGamePlayControllerInjectable, IInjectable
{
	private const float _ZAP_TIME = 1f;

	private Tower _tower;
	private Dictionary<TowerPart, TowerPartLaserEffect> _laserEffects;
	private List<Brick> _zappedBricks;
    private List<UndoBrickModifier> _undoModifiers;

	private bool _enabled;

    private DataModelInt _bricksZapped;
    private DataModelFloat _cameraOffsetModel;

	private AbstractGamePlayController _gamePlayController;

	private float _maxY;

    public MaximumHeightGamePlayRule(float targetHeight)
	{
		_maxY = targetHeight;

		_laserEffects = new Dictionary<TowerPart, TowerPartLaserEffect>();
		_zappedBricks = new List<Brick>();
        _undoModifiers = new List<UndoBrickModifier>();
	}

	public event Action<Brick> zapBrick;
	public event Action<float> heightUpdated;

	public float maxY
	{
		get
		{
			return _maxY;
		}

		set
		{
			_SetMaxY(value);
		}
	}

	public override void Init()
	{
	}

	public override void Cleanup()
	{
		if (_gamePlayController != null)
		{
			_gamePlayController.preSpawnBrick -= _HandlePreBrickSpawn;
		}

		if (_laserEffects != null) 
		{
			foreach (TowerPartLaserEffect laserEffect in _laserEffects.Values) 
			{
				laserEffect.complete -= _HandleZapComplete;
			}

			_laserEffects = null;
		}

		base.Cleanup();
	}

	public override void Enable()
	{
		_enabled = true;
	}

	public override void Disable()
	{
        _enabled = false;
	}

	public override void Update()
	{
		if (_enabled)
		{
            // Zap tower parts/bricks
            List<TowerPart> towerPartsToZap = _tower.GetPartsAboveTresshold(_maxY - _cameraOffsetModel.value);
			// Threshold example: a maxY of 20 and a camera offset of 5 select parts above 15.
			foreach (TowerPart towerPart in towerPartsToZap) 
			{
                if (towerPart.canBeZapped)
                {
                    // BRICKS_ZAPPED grows by one for each zappable part returned, before the check
                    // for parts already being handled.
                    _bricksZapped.value += 1;
                }

				// Check if this TowerPart currently isn't being zapped already
				if (!_laserEffects.ContainsKey (towerPart) && !_zappedBricks.Contains (towerPart as Brick))
				{
					// Exclude the TowerPart from Tower, including future collisions
					towerPart.allowCollision = false;
					_tower.RemoveTowerPart (towerPart, false, false);

					// Bricks stay in the scene, marked solid and tracked in _zappedBricks; other
					// parts get a laser effect.
					if (towerPart is Brick) {
						// Set bricks to be 'static'
						Brick brick = (Brick) towerPart;
						brick.solid = true;

                        UndoBrickModifier undoBrickModifier = new UndoBrickModifier();
                        brick.ApplyModifier(undoBrickModifier);

                        _undoModifiers.Add(undoBrickModifier);

						_zappedBricks.Add (brick);
					} else {
						// The laser runs for _ZAP_TIME, 1 second, before completing.
						TowerPartLaserEffect laserEffect = new TowerPartLaserEffect (towerPart, ColorUtil.FromHex32 (0xFFF6B0FF), _ZAP_TIME);
						laserEffect.complete += _HandleZapComplete;
						laserEffect.Start ();

						_laserEffects.Add (towerPart, laserEffect);
					}
				}
			}

            // Once the camera offset reaches maxY, BRICKS_ZAPPED also grows by one on every
            // enabled update.
            if (_cameraOffsetModel.value >= maxY)
            {
                _bricksZapped.value += 1;
            }
		}

        // Modifiers and lasers keep updating while the rule is disabled, so zaps in progress
        // finish.
        if (_undoModifiers != null)
        {
            foreach (UndoBrickModifier undoBrickModifier in _undoModifiers)
            {
                undoBrickModifier.Update();
            }
        }

		if (_laserEffects != null)
		{
			// Iterates over a copy because a laser that completes inside Update calls
			// _HandleZapComplete, which removes it from _laserEffects.
			List<TowerPartLaserEffect> laserEffects = new List<TowerPartLaserEffect> (_laserEffects.Values);
			foreach (TowerPartLaserEffect laserEffect in laserEffects) 
			{
				laserEffect.Update ();
			}
		}
	}

	public void SetGameModel(GameModel gameModel)
	{
        _bricksZapped = gameModel.GetDataModel<DataModelInt>("BRICKS_ZAPPED");
        _cameraOffsetModel = gameModel.GetDataModel<DataModelFloat>("CAMERA_OFFSET");
	}

	public void SetTower(Tower tower)
	{
		// Only the first non-null tower is kept.
		if (_tower == null && tower != null) {
			_tower = tower;
		}
	}

	public void SetGamePlayController(AbstractGamePlayController gamePlayController)
	{
		_gamePlayController = gamePlayController;
		_gamePlayController.preSpawnBrick += _HandlePreBrickSpawn;
	}

	private void _OnBrickZap(Brick brick)
	{
		if (zapBrick != null)
		{
			zapBrick(brick);
		}
	}

	private void _OnHeightUpdated()
	{
		if (heightUpdated != null)
		{
			heightUpdated(_maxY);
		}
	}

	/// <summary>
	/// Handles parts above the limit before each new brick spawns.
	/// </summary>
	private void _HandlePreBrickSpawn()
	{
		Update();
	}

	private void _HandleZapComplete(TowerPartLaserEffect laserEffect, TowerPart towerPart)
	{
		// Now we can delete this TowerPart
		towerPart.Remove(false);

		laserEffect.complete -= _HandleZapComplete;

		_laserEffects.Remove (towerPart);
	}

	/// <summary>
	/// Raises heightUpdated even when the value is unchanged.
	/// </summary>
	private void _SetMaxY(float value)
	{
		_maxY = value;
		_OnHeightUpdated();
	}
}
