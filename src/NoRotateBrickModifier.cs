/*
 * Locks a brick's rotation. Apply turns off the brick's animations, attaches a child graphic named
 * by the brick's resource id plus "_NO_ROTATE", and plays a random chain sound. While the base
 * class reports shaking, Update jitters that child, and otherwise holds it at the origin. A new
 * shake replays the sound.
 */
using UnityEngine;

public class NoRotateBrickModifier : AbstractBrickRotationModifier
{
	private const float _SHAKE_CHAIN_AMOUNT = 0.06f;
	
	private GameObject _lock;
	
	private AudioEffect _audioEffect;
	
	public NoRotateBrickModifier()
	{
	}
	
	public override void Cleanup()
	{
		if (_audioEffect != null)
		{
			_audioEffect.Cleanup();
		}
		
		base.Cleanup();
	}
	
	public override void Apply()
	{
		base.Apply();
		
		_brick.EnableAnimations(false);
		_lock = _brick.AddChild(new BrickChildStruct(_brick.resourceId + "_NO_ROTATE"));
		
		string[] resourceNames =
		{
			"SFX_CHAIN_1", "SFX_CHAIN_2", "SFX_CHAIN_3", "SFX_CHAIN_4"
		};
		
		_audioEffect = new RandomAudioEffect(
			resourceNames, 1.0f, 0.08f, 0.95f, 1.05f); 
		_audioEffect.Start();
		
		_OnComplete();
	}
	
	public override AbstractBrickModifier Clone()
	{
		return new NoRotateBrickModifier();
	}
	
	public override void Update()
	{
		if (_shaking)
		{
			// Dividing by the brick's scale keeps the on-screen jitter the same size: at scale 2
			// the offset range is ±0.03 local units.
			float amount = _SHAKE_CHAIN_AMOUNT / _brick.scale;
			_lock.transform.localPosition = new Vector3(
				Random.Range(-amount, amount),
				Random.Range(-amount, amount)
			);
		}
		else if (_lock != null)
		{
			_lock.transform.localPosition = Vector3.zero;
		}
		
		base.Update();
	}
	
	protected override void _ShakeAdded()
	{
		_audioEffect.Start();
	}
}
