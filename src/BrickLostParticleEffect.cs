using UnityEngine;

/// <summary>
/// Puts the particle resource where the lost brick left the view: at the brick, but never lower
/// than minHeight above the bottom of the camera view. A null resource shows nothing. Ends at once.
/// </summary>
public class BrickLostParticleEffect : AbstractEffect, IBrickInjectable, IZoomableCameraInjectable
{
	protected string _resourceName;
	protected float _minHeight;

	private Brick _brick;
	private ZoomableCamera _zoomableCamera;

	public BrickLostParticleEffect(string resourceName, float minHeight) : base()
	{
		_resourceName = resourceName;
		_minHeight = minHeight;
	}

	public void SetBrick(Brick brick)
	{
		_brick = brick;
	}

	public void SetZoomableCamera(ZoomableCamera zoomableCamera)
	{
		_zoomableCamera = zoomableCamera;
	}

	public override AbstractEffect Clone()
	{
		return new BrickLostParticleEffect(_resourceName, _minHeight);
	}

	protected override void _Start()
	{
		if (_resourceName != null && _brick != null && _brick.hasGameObject)
		{
			Vector3 position = _brick.globalPosition;
			if (_zoomableCamera != null)
			{
				position.y = Mathf.Max(position.y, _zoomableCamera.bottomEdge + _minHeight);
			}
			GameObject particle = Singleton<ResourceManager>.instance.InstantiateByName(_resourceName, position);
			WBTools.SetLayerRecursively(particle, _brick.layer, WBTools.LayerType.ANY);
		}
		_CompleteAndFinish();
	}
}
