/*
 * Owns the brick effects attached to one container object. AddEffect parents each effect to the
 * container and listens for its removed event, and the handler drops that effect from the list.
 * Update and FixedUpdate pass through to each effect in list order, even when an effect removes
 * itself mid-loop. RemoveEffects<T> drops effects by type without calling their Cleanup. Cleanup
 * unsubscribes and cleans up every effect still listed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BrickEffectContainer : IUpdatable, ICleanup
{
	private GameObject 						_container;
	private List<AbstractBrickEffect> 		_brickEffects = new List<AbstractBrickEffect>();
	//------------------------------------------------------------------------
	public BrickEffectContainer(GameObject container)
	{
		_container = container;
	}
	//------------------------------------------------------------------------
	public void Cleanup()
	{
		foreach(AbstractBrickEffect brickEffect in _brickEffects)
		{
			brickEffect.removed -= _HandleEffectRemoved;
			brickEffect.Cleanup();
		}
	}
	//------------------------------------------------------------------------
	public void AddEffect(AbstractBrickEffect brickEffect)
	{
		// The container is set before the effect is listed, because the effect uses it to parent
		// and layer its skin, as BrickClipper._AddEffect does.
		brickEffect.container = _container;

		_brickEffects.Add(brickEffect);
		brickEffect.removed += _HandleEffectRemoved;
	}
	//------------------------------------------------------------------------
	public void RemoveEffects<T>()where T : AbstractBrickEffect
	{
		// The index advances only past kept items, because RemoveAt shifts the next item into the
		// same slot. For example, [A:T, B:T, C] removes A, then B at index 0, and keeps C.
		int index = 0;
		while(index < _brickEffects.Count)
		{
			if(_brickEffects[index] is T)
			{
				_brickEffects[index].removed -= _HandleEffectRemoved;
				_brickEffects.RemoveAt(index);
			}
			else
			{
				index++;
			}
		}
	}
	//------------------------------------------------------------------------
	public void Update()
	{
		// The count is read each pass. An effect removing itself during Update shrinks the list,
		// so the index steps back to visit the effect that moved into its place.
		for(int i = 0; i < _brickEffects.Count; i++)
		{
			AbstractBrickEffect brickEffect = _brickEffects[i];
			brickEffect.Update(); 
			if(i >= _brickEffects.Count || _brickEffects[i] != brickEffect)
				i--;
		}
	}
	//------------------------------------------------------------------------
	public void FixedUpdate()
	{
		for(int i = 0; i < _brickEffects.Count; i++)
		{
			AbstractBrickEffect brickEffect = _brickEffects[i];
			brickEffect.FixedUpdate(); 
			// This is the same step-back guard as in Update, for effects that remove themselves
			// during FixedUpdate.
			if(i >= _brickEffects.Count || _brickEffects[i] != brickEffect)
				i--;
		}
	}
	//------------------------------------------------------------------------
	private void _HandleEffectRemoved(AbstractBrickEffect brickEffect)
	{
		// Unsubscribing first means a repeated removed event from the same effect does nothing
		// here.
		brickEffect.removed -= _HandleEffectRemoved;
		_brickEffects.Remove(brickEffect as AbstractBrickEffect);
	}
	//------------------------------------------------------------------------
}
