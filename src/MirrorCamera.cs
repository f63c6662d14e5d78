using UnityEngine;

/// <summary>
/// A second camera that shows one other layer through the same view as a source camera (a board's
/// background or foreground layer), drawn before or after it by depthOffset. Update copies the
/// source's place, size and viewport.
/// </summary>
public class MirrorCamera : IUpdatable, ICleanup
{
	private Camera _sourceCamera;

	public MirrorCamera(Camera sourceCamera, int layerIn, string name, float depthOffset)
	{
		_sourceCamera = sourceCamera;
		layer = layerIn;

		GameObject cameraObject = new GameObject();
		cameraObject.name = name;
		cameraObject.transform.SetParent(sourceCamera.transform.parent, false);
		WBTools.SetLayerRecursively(cameraObject, layer, WBTools.LayerType.ANY);

		camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		camera.clearFlags = CameraClearFlags.Nothing;
		camera.farClipPlane = sourceCamera.farClipPlane;
		camera.depth = sourceCamera.depth + depthOffset;
		camera.cullingMask = layer >= 0 ? 1 << layer : 0;

		Update();
	}

	public Camera camera { get; private set; }

	public int layer { get; private set; }

	public void Update()
	{
		camera.transform.localPosition = _sourceCamera.transform.localPosition;
		camera.orthographicSize = _sourceCamera.orthographicSize;
		camera.rect = _sourceCamera.rect;
	}

	public void Cleanup()
	{
		if (camera != null)
		{
			GameObject.Destroy(camera.gameObject);
		}
	}
}
