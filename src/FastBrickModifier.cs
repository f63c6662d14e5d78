using UnityEngine;

/// <summary>
/// Raises the control's minimum drop speed, adds a trail, and plays a loop until the brick becomes
/// physical.
/// </summary>
public class FastBrickModifier : AbstractBrickModifier, IDropSpeedModelInjectable, IBrickControlInjectable
{
	private const float _DROP_SPEED_INCREASE = 7.5f;
	
	private DataModelFloat _dropSpeedModel;
	private BrickControl _brickControl;
	private TrailModifier _trailModifier;
	private AudioEffect _audioLoop;
	
	public FastBrickModifier() : base(null)
	{
	}
	
	public override void Cleanup()
	{
		if (_brick != null){
			_brick.makePhysical -= _HandleMakePhysical;
		}
		
		_CleanupAudio();
	}
	
	private void _CleanupAudio()
	{
		if (_audioLoop != null) {
			_audioLoop.Stop();
			_audioLoop.Cleanup();
			_audioLoop = null;
		}
	}
	
	public override void Apply()
	{
		_audioLoop = new AudioEffect("SFX_FAST_BRICK_LOOP", 1f, 0f, 1f, true);
		_audioLoop.Start();
		
		// The minimum speed is only raised, never lowered, e.g. a model value of 5 gives 12.5,
		// which is used only if it is above the current minimum. A remote player's board has no
		// brick control: its brick falls as its owner's does.
		float minBrickSpeed = _dropSpeedModel.value + _DROP_SPEED_INCREASE;
		
		if (_brickControl != null && minBrickSpeed > _brickControl.minBrickSpeed) {
			_brickControl.minBrickSpeed = minBrickSpeed;
		}
		
		_trailModifier = new TrailModifier();
		_brick.ApplyModifier(_trailModifier);

		_brick.makePhysical += _HandleMakePhysical;
		
		// The trail and the makePhysical hook stay in place after completion; Cleanup unhooks the
		// hook.
		_OnComplete();
	}
	
	public void SetDropSpeedModel(DataModelFloat dropSpeedModel)
	{
		_dropSpeedModel = dropSpeedModel;
	}
	
	public void SetBrickControl(BrickControl brickControl)
	{
		_brickControl = brickControl;
	}
	
	public override AbstractBrickModifier Clone()
	{
		return new FastBrickModifier();
	}
	
	private void _HandleMakePhysical(Brick obj)
	{
		_CleanupAudio();
	}
}
