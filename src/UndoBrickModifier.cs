/*
 * Removes a brick with a laser zap. Apply strips ivy modifiers, makes the brick solid, and starts
 * a TowerPartLaserEffect with the set color and duration, which Update drives. When the zap
 * completes, the brick is removed through the injected tower on its next update, or removed
 * directly when no tower was injected. The modifier then reports completion.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class UndoBrickModifier : AbstractBrickModifier, ITowerInjectable, INetworkBrickModifier
{
	private List<Material> _materials;
	private Tower _tower;

	private float _zapTime;
	private Color _color;
	
	private TowerPartLaserEffect _towerPartLaserEffect;
	
	public UndoBrickModifier() : base(null)
	{
		_zapTime = 1.0f;
		_color = ColorUtil.FromHex32(0xFFF6B0FF);
	}

	public UndoBrickModifier(float zapTime, uint color32) : base(null)
	{
		_zapTime = zapTime;
		_color = ColorUtil.FromHex32(color32);
	}
	
	public override void Cleanup()
	{
		base.Cleanup();
	}
	
	public override void Apply()
	{
		if (_brick.HasModifier<IvyBrickModifier>())
		{
			_brick.RemoveModifiers<IvyBrickModifier>();
		}
		
		_towerPartLaserEffect = new TowerPartLaserEffect(_brick, _color, _zapTime);
		_towerPartLaserEffect.complete += _HandleZapComplete;
		_towerPartLaserEffect.Start();
		
		_brick.solid = true;
	}
	
	public override void Update()
	{
		if (_towerPartLaserEffect != null)
		{
			_towerPartLaserEffect.Update();
		}
	}
	
	public void SetTower(Tower tower)
	{
		_tower = tower;
	}
	
	public override AbstractBrickModifier Clone()
	{
		Color32 color32 = _color;
		// Repacks the color into a 32-bit value with alpha in the top byte, then red, green and
		// blue.
		uint c32 = (uint)(color32.a << 24 | color32.r << 16 | color32.g << 8 | color32.b);
		
		return new UndoBrickModifier(_zapTime, c32);
	}

	private void _HandleZapComplete(TowerPartLaserEffect arg1, TowerPart arg2)
	{
		if (_tower != null)
		{
			_tower.RemoveTowerPartInNextUpdate(_brick, false);
		}
		else
		{
			_brick.Remove(false);
		}
		_OnComplete();
	}
}
