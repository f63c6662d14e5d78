using UnityEngine;

/// <summary>
/// An orthographic camera framed by a vertical span: SetVerticalBounds places and sizes it so the
/// view runs from bottom to top in its parent's space. The edges are the view's world edges.
/// </summary>
public class ZoomableCamera
{
	public ZoomableCamera(Camera cameraIn)
	{
		camera = cameraIn;
		float y = camera.transform.localPosition.y;
		top = y + camera.orthographicSize;
		bottom = y - camera.orthographicSize;
	}

	public Camera camera { get; private set; }

	public float top { get; private set; }

	public float bottom { get; private set; }

	public float leftEdge
	{
		get { return camera.transform.position.x - camera.orthographicSize * camera.aspect; }
	}

	public float rightEdge
	{
		get { return camera.transform.position.x + camera.orthographicSize * camera.aspect; }
	}

	public float bottomEdge
	{
		get { return camera.transform.position.y - camera.orthographicSize; }
	}

	public void SetVerticalBounds(float topIn, float bottomIn)
	{
		top = topIn;
		bottom = bottomIn;

		camera.orthographicSize = (top - bottom) / 2f;
		Vector3 position = camera.transform.localPosition;
		position.y = (top + bottom) / 2f;
		camera.transform.localPosition = position;
	}
}
