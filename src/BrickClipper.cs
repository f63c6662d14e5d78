/*
 * Shows a clip particle at the left or right edge of the zoomable camera's view while the current
 * brick crosses that edge. Update compares the brick's horizontal extent with the camera edges and
 * sets _active. It then moves the particle to the crossed edge, rotates it to face inward and
 * scales it to the brick's height. A dead brick turns the effect off. _AddEffect creates the
 * particle once, putting its back child on the container's layer and its front child on the
 * injected foreground layer.
 */
using UnityEngine;

public class BrickClipper:AbstractBrickEffect, IZoomableCameraInjectable, IForegroundLayerInjectable
{
	private ZoomableCamera _zoomableCamera;
	private bool _hasZoomableCamera;
	private int _layer;

	private static Quaternion _LEFT_ROTATION_EULER  = Quaternion.Euler (new Vector3 (0, 0, -90));	
	private static Quaternion _RIGHT_ROTATION_EULER = Quaternion.Euler (new Vector3 (0, 0, 90));
	//------------------------------------------------------------------------
	public BrickClipper()
	{
		
	}
	//------------------------------------------------------------------------
	public void SetZoomableCamera(ZoomableCamera zoomableCamera)
	{
		_zoomableCamera = zoomableCamera;
		_hasZoomableCamera = _zoomableCamera != null;
		// Runs at once so the clip state matches the new camera without waiting for the next
		// frame.
		Update();
	}
	//------------------------------------------------------------------------
	public void SetForegroundLayer(int foregroundLayer)
	{
		_layer = foregroundLayer;
	}
	//------------------------------------------------------------------------
	public override void Update()
	{
		if(_hasBrick && _brick.dead)
		{
			_active = false;
			return;
		}

		if(_hasZoomableCamera && _hasBrick && _brick.hasGameObject)
		{
			//find two points
			float maxDistanceFromCenter = _brick.maxDistanceFromCenter;
			float left  = _brick.globalPosition.x - maxDistanceFromCenter;
			float right = _brick.globalPosition.x + maxDistanceFromCenter;

			float cameraLeft  = _zoomableCamera.leftEdge;
			float cameraRight = _zoomableCamera.rightEdge;

			if(left > cameraLeft && right < cameraRight)
			{
				_active = false;
			}
			else
			{
				if(left < cameraLeft || right > cameraRight)
				{
					left  = _brick.globalPosition.x - _brick.width/2;
					right = _brick.globalPosition.x + _brick.width/2;
				}

				// Only a brick that straddles an edge gets a particle, so a brick wholly past an
				// edge gets none. The left edge is tested first, so a brick crossing both edges
				// shows only the left one.
				if(left < cameraLeft && right > cameraLeft)
				{
					Vector3 position = _brick.globalPosition;
					position.x = cameraLeft;
					_active = true;
					_skin.transform.position = position;
					_skin.transform.localRotation = _LEFT_ROTATION_EULER;
				}
				else if(left < cameraRight && right > cameraRight)
				{
					Vector3 position = _brick.globalPosition;
					position.x = cameraRight;
					_active = true;
					_skin.transform.position = position;
					_skin.transform.localRotation = _RIGHT_ROTATION_EULER;
				}
				else
				{
					_active = false;
				}
			}

			if (_active) 
			{
				// Local x is half the brick height. Because of the ±90° z rotation, local x lies
				// vertical, which stretches the particle along the edge.
				_skin.transform.localScale = new Vector3 (_brick.height/2f, 1, 1);
			}
		}
	}
	//------------------------------------------------------------------------
	protected override void _AddEffect()
	{
		// The particle is built once. Later calls keep the existing skin.
		if (_skin == null)
		{
			_skin = Singleton<ResourceManager>.instance.InstantiateByName ("BRICK_CLIP_PARTICLE", Vector3.zero, container);
			_skin.name = "BrickClipParticle";

			GameObject backParticle = WBTools.FindChildByName (_skin, "Back");
			GameObject frontParticle = WBTools.FindChildByName (_skin, "Front");

			// The back half takes the container's layer and the front half takes the foreground
			// layer, so the two halves can render behind and in front of the brick.
			WBTools.SetLayerRecursively (backParticle, container.layer, WBTools.LayerType.ANY);
			WBTools.SetLayerRecursively (frontParticle, _layer, WBTools.LayerType.ANY);
		}
	}
	//------------------------------------------------------------------------
}
