/*
 * Builds a dedicated orthographic camera for the background layer and keeps a set of backgrounds
 * made by a BackgroundsFactory, updating each one every frame. Start creates the camera and the
 * first set. Swapping the factory later tears down the set and rebuilds it against the same
 * camera.
 */
using UnityEngine;

public class BackgroundController : WBMonoBehaviour
{
	const float _MIN_CAMERA_HEIGHT = 41.53846f;

	ZoomableCamera _zoomableCamera;
	AbstractBackground[] _backgrounds;
	BackgroundsFactory _backgroundsFactory = new BackgroundsFactory(
		typeof(RaceBackground),
		typeof(RaceForeground)
		);

	public void Start()
	{
		// Integer division gives, for a 1920x1080 screen, x -960 and y 540, with the rect at full
		// screen size.
		Rect pixelRect = new Rect((-1 * Screen.width) / 2, Screen.height / 2, Screen.width, Screen.height);
		
		GameObject cameraHolder = new GameObject();
		cameraHolder.name = "BackgroundCamera";
		cameraHolder.transform.localPosition = Vector3.zero;
		
		int backgroundLayer = LayerMask.NameToLayer("Tower1");
		WBTools.SetLayerRecursively(cameraHolder, backgroundLayer, WBTools.LayerType.ANY);
		Camera camera = cameraHolder.AddComponent<Camera>();
		camera.orthographic = true;
		camera.farClipPlane = 20;
		camera.transform.localPosition = new Vector3(0, 0, -10);
		camera.pixelRect = pixelRect;
		// Renders only objects on the Tower1 layer. Clearing Nothing with depth 20 draws it on top
		// of whatever cameras with a lower depth have already drawn.
		camera.cullingMask = 1 << LayerMask.NameToLayer("Tower1");
		camera.clearFlags = CameraClearFlags.Nothing;
		camera.depth = 20;
		
		_zoomableCamera = new ZoomableCamera(camera);
		_zoomableCamera.SetVerticalBounds(_MIN_CAMERA_HEIGHT, 0);
		
		_UpdateBackgrounds();
	}
	
	public override void Cleanup()
	{
		_CleanupBackgrounds();
	}

	private void _CleanupBackgrounds()
	{
		if (_backgrounds != null)
		{
			foreach (AbstractBackground background in _backgrounds)
			{
				background.Cleanup();
			}
		}
		_backgrounds = null;
	}
	
	public void Update()
	{
		// Update all backgrounds
		
		if (_backgrounds != null)
		{
			foreach (AbstractBackground background in _backgrounds)
			{
				background.Update();
			}
		}
	}

	public void SetBackgroundsFactory(BackgroundsFactory backgroundsFactory)
	{
		if (_backgroundsFactory != backgroundsFactory)
		{
			_backgroundsFactory = backgroundsFactory;

			// Before Start there is no camera, so the new factory is only stored and Start later
			// builds from it.
			if (_zoomableCamera != null)
			{				
				_UpdateBackgrounds();
			}
		}
	}

	private void _UpdateBackgrounds()
	{
		// The old backgrounds get Cleanup before they are replaced.
		_CleanupBackgrounds();
		_backgrounds = _backgroundsFactory.CreateBackgrounds(_zoomableCamera);

		foreach (var background in _backgrounds)
		{
			if (background is ICameraInjectable)
			{
				(background as ICameraInjectable).SetCamera(_zoomableCamera.camera);
			}


			if (background is IAnimatedBackground) 
			{
				(background as IAnimatedBackground).AnimateIn(true);
			}
		}
	}
}
