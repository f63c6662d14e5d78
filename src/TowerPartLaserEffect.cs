/*
 * Dissolves a tower part over a fixed time. Start swaps in a laser material and plays a zap sound.
 * Each Update then raises the material's _Cutoff from 0 toward 1, and once elapsed time reaches
 * zapTime it raises complete.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TowerPartLaserEffect : IUpdatable
{
	private List<Material> _materials;

	private float _cutoff;
	private bool _enabled;

	private Tower _tower;

	private float _time;
	private float _zapTime;

	private Color _color;

	private TowerPart _towerPart;

	public event Action<TowerPartLaserEffect, TowerPart> complete;

	public TowerPartLaserEffect(TowerPart towerPart, Color color, float zapTime)
	{
		_towerPart = towerPart;
		_zapTime = zapTime;

		_time = 0f;
		_cutoff = 0f;
		_color = color;
	}

	public void Start()
	{
		_enabled = true;

        Material material = (Material)Singleton<ResourceManager>.instance.GetRawByName("BRICK_LASER_MATERIAL");
        _materials = _towerPart.SetMaterial(material, true);

		foreach (Material _material in _materials) {
			_material.SetColor ("_EdgeColor", _color);
			_material.SetFloat("_Cutoff", 0f);
		}

		RandomAudioEffect audioEffect = new RandomAudioEffect(new string[] {"SFX_BRICK_ZAPPED_1", "SFX_BRICK_ZAPPED_2"}, 1f, 0f, 0.95f, 1.05f);
		audioEffect.Start ();
	}

	public void Update()
	{
		if (_enabled) 
		{
			_time += Time.deltaTime;

			// With a zapTime of 1 and 0.25 s elapsed, the cutoff is 0.25; a value of 1 or more is
			// never written, and complete fires instead.
			_cutoff = _time / _zapTime;
			if (_cutoff >= 1f) {
				// Disabling first makes complete fire only once.
				_enabled = false;
				_OnComplete ();
			} else {
				_cutoff = Mathf.Min (1f, _cutoff);

				foreach (Material _material in _materials) {
					_material.SetFloat("_Cutoff", _cutoff);
				}
			}
		}
	}

	private void _OnComplete()
	{
		if (complete != null) 
		{
			complete(this, _towerPart);
		}
	}
}
