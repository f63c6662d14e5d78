using UnityEngine;

/// <summary>
/// A strip of gradient water as wide as the camera view and height units tall, its bottom edge at
/// the container's origin; layers place and parent the container.
/// </summary>
public class BackgroundWater : ICleanup
{
	private Mesh _mesh;

	public BackgroundWater(Camera camera, float height, Color bottomColour, Color topColour)
	{
		container = new GameObject("BackgroundWater");

		GameObject meshObject = Singleton<ResourceManager>.instance.InstantiateByName("BACKGROUND_GRADIENT", Vector3.zero, container);
		// Rotated like the other gradients, so the blend runs from bottom to top.
		meshObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
		meshObject.transform.localPosition = new Vector3(0f, height / 2f, 0f);
		meshObject.transform.localScale = new Vector3(height, camera.orthographicSize * 2f * camera.aspect, 1f);

		_mesh = meshObject.GetComponent<MeshFilter>().mesh;
		new MeshGradient(_mesh).SetGradient(bottomColour, topColour);
	}

	public GameObject container { get; private set; }

	public void Cleanup()
	{
		if (_mesh != null)
		{
			GameObject.Destroy(_mesh);
		}
		GameObject.Destroy(container);
	}
}
