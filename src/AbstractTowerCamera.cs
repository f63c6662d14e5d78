using UnityEngine;

/// <summary>
/// Keeps a board's camera on its tower. top and bottom are the span the tower needs; the camera
/// itself is lowered by the board's camera offset. The span eases to its target, the first
/// update sets it at once.
/// </summary>
public abstract class AbstractTowerCamera : IUpdatable, ITowerInjectable, IZoomableCameraInjectable, IFloorFactoryInjectable, IGameModelInjectable
{
	private const float _LERP_SPEED = 2f;

	protected Tower _tower;
	protected ZoomableCamera _zoomableCamera;
	protected float _floorHeight;
	private DataModelFloat _cameraOffsetModel;
	private bool _placed;

	public float top { get; private set; }

	public float bottom { get; private set; }

	/// <summary>
	/// The lowest the camera goes: the bottom of the floor.
	/// </summary>
	public float minBottom
	{
		get { return -_floorHeight; }
	}

	public void SetTower(Tower tower)
	{
		_tower = tower;
	}

	public void SetZoomableCamera(ZoomableCamera zoomableCamera)
	{
		_zoomableCamera = zoomableCamera;
	}

	public void SetFloorFactory(FloorFactory floorFactory)
	{
		_floorHeight = floorFactory != null ? floorFactory.height : 0f;
	}

	public void SetGameModel(GameModel gameModel)
	{
		_cameraOffsetModel = gameModel != null ? gameModel.GetDataModel<DataModelFloat>(GameDataModelName.CAMERA_OFFSET) : null;
	}

	public void Update()
	{
		float targetBottom;
		float targetTop;
		_GetTargetSpan(out targetTop, out targetBottom);

		if (_placed)
		{
			float t = Mathf.Min(1f, Time.deltaTime * _LERP_SPEED);
			top = Mathf.Lerp(top, targetTop, t);
			bottom = Mathf.Lerp(bottom, targetBottom, t);
		}
		else
		{
			top = targetTop;
			bottom = targetBottom;
			_placed = true;
		}

		if (_zoomableCamera != null)
		{
			float offset = _cameraOffsetModel != null ? _cameraOffsetModel.value : 0f;
			_zoomableCamera.SetVerticalBounds(top - offset, bottom - offset);
		}
	}

	protected float _towerHeight
	{
		get { return _tower != null ? _tower.height : 0f; }
	}

	protected abstract void _GetTargetSpan(out float targetTop, out float targetBottom);
}
