/// <summary>
/// Marks a brick built by auto build: the auto-build loop plays while it falls (until it becomes
/// physical), and it lands with the auto-build sounds (BrickPlacedAudioEffect).
/// </summary>
public class AutoBuildBrickModifier : AbstractBrickModifier, INetworkBrickModifier
{
	private AudioEffect _audioLoop;

	public AutoBuildBrickModifier() : base(null)
	{
	}

	public override void Apply()
	{
		_audioLoop = new AudioEffect("SFX_AUTO_BUILD", 1f, 0f, 1f, true);
		_audioLoop.Start();
		_brick.makePhysical += _HandleMakePhysical;
		_OnComplete();
	}

	public override void Cleanup()
	{
		if (_brick != null)
		{
			_brick.makePhysical -= _HandleMakePhysical;
		}
		_StopAudio();
	}

	public override AbstractBrickModifier Clone()
	{
		return new AutoBuildBrickModifier();
	}

	private void _StopAudio()
	{
		if (_audioLoop != null)
		{
			_audioLoop.Stop();
			_audioLoop.Cleanup();
			_audioLoop = null;
		}
	}

	private void _HandleMakePhysical(Brick brick)
	{
		_brick.makePhysical -= _HandleMakePhysical;
		_StopAudio();
	}
}
