using UnityEngine;

/// <summary>
/// Keeps its camera's viewport inside the game's 16:9 area of the screen (GamePositionHelper),
/// with bars where the screen is wider or taller.
/// </summary>
public class FixedRatioCameraHelper : MonoBehaviour
{
	private Camera _camera;

	private void Start()
	{
		_camera = GetComponent<Camera>();
		_UpdateRect();
	}

	private void Update()
	{
		_UpdateRect();
	}

	private void _UpdateRect()
	{
		if (_camera != null)
		{
			_camera.rect = GamePositionHelper.ModifyGamePositionForRatio(new GamePositionStruct(new Rect(0f, 0f, 1f, 1f), Vector3.zero, 0f)).viewPort;
		}
	}
}
