/*
 * Makes a brick glitch like a hologram. Apply starts a loop that ramps a distortion value up to 1
 * and back to 0, with both ramps taking the same random 0.1 to 0.5 s. It then waits a random 6 to
 * 15 s before the next glitch, except for the first glitch, which starts with no wait. Every tween
 * step writes the value to the material's _DistortionAmount, and graphic changes refetch the
 * material. Cleanup unhooks the graphic event and passes the tweens to DoTweenUtil.CleanupTweens.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class HologramBrickModifier: AbstractBrickModifier, INetworkBrickModifier
{
	private Material _material;
	private float _glitchAmount;
	private float _time;

	public HologramBrickModifier()
		: base() 
	{

	}

	public override void Cleanup()
	{
		if(this._brick != null)
		{
			this._brick.updateGraphic -= this._HandleGraphicChanged;
		}

		DoTweenUtil.CleanupTweens(this);
		base.Cleanup();
	}

	public override void Apply()
	{
		this._UpdateMaterial();

		this._glitchAmount = 0f;
		this._DoGlitch(true);

		this._brick.updateGraphic += this._HandleGraphicChanged;
	}

	public override AbstractBrickModifier Clone()
	{
		return new HologramBrickModifier();
	}

	private void _DoGlitch(bool instant = false)
	{
		// _time is shared, so the fall in _HandleGlitchIn lasts as long as this rise.
		this._time = UnityEngine.Random.Range(0.1f, 0.5f);
		float delay = 0f;
		if(!instant)
		{
			delay = UnityEngine.Random.Range(6f, 15f);
		}

		DoTweenUtil.AddTween(this, 
			DOTween.To(() => this._glitchAmount, x => { this._glitchAmount = x; }, 1f, this._time)
			.OnComplete(this._HandleGlitchIn)
			.SetDelay(delay)
			.OnUpdate(this._HandleTweenUpdate)
		);
	}

	private void _UpdateMaterial()
	{
		this._material = this._brick.GetMainGraphicMaterial();
	}

	private void _HandleTweenUpdate()
	{
		if(this._material != null)
		{
			this._material.SetFloat("_DistortionAmount", this._glitchAmount);
		}
	}

	private void _HandleGraphicChanged(Brick brick, string resourceId)
	{
		this._UpdateMaterial();
	}

	private void _HandleGlitchIn()
	{
		DoTweenUtil.AddTween(this, 
			DOTween.To(() => this._glitchAmount, x => { this._glitchAmount = x; }, 0f, this._time)
			.OnComplete(this._HandleGlitchOut)
			.OnUpdate(this._HandleTweenUpdate)
		);
	}

	private void _HandleGlitchOut()
	{
		this._DoGlitch();
	}
}
