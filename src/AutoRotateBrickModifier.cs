using UnityEngine;

/// <summary>
/// Turns the falling brick a quarter by itself every interval, in a random direction, until it
/// becomes physical.
/// </summary>
public class AutoRotateBrickModifier : AbstractBrickRotationModifier, INetworkBrickModifier
{
	private const float _INTERVAL = 0.8f;

	private float _time;

	public AutoRotateBrickModifier()
	{
	}

	public override void Apply()
	{
		base.Apply();
		new AudioEffect("SFX_AUTO_ROTATE_START").Start();
		_OnComplete();
	}

	public override AbstractBrickModifier Clone()
	{
		return new AutoRotateBrickModifier();
	}

	public override void Update()
	{
		if (_brick.physical || _brick.brickMovementController == null)
		{
			return;
		}

		_time += Time.deltaTime;
		if (_time >= _INTERVAL)
		{
			_time = 0f;
			if (_brick.brickMovementController.Rotate(Random.Range(0, 2) == 0 ? 90f : -90f))
			{
				new RandomAudioEffect(new string[] { "SFX_AUTO_ROTATE_1", "SFX_AUTO_ROTATE_2", "SFX_AUTO_ROTATE_3" }, 1f, 0f, 0.95f, 1.05f).Start();
			}
		}
	}
}
