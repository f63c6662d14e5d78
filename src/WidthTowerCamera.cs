using UnityEngine;

/// <summary>
/// Like SingleTowerCamera, but zooms out when the tower grows wider than the view, keeping a margin
/// on both sides.
/// </summary>
public class WidthTowerCamera : AbstractTowerCamera
{
	private const float _MIN_VIEW_HEIGHT = 41.53846f;
	private const float _SIDE_MARGIN = 2f;

	protected override void _GetTargetSpan(out float targetTop, out float targetBottom)
	{
		float viewHeight = _MIN_VIEW_HEIGHT;

		Rect towerRect;
		if (_tower != null && _zoomableCamera != null && _zoomableCamera.camera.aspect > 0f && _tower.GetTowerRect(out towerRect, float.MaxValue, true))
		{
			float extent = Mathf.Max(Mathf.Abs(towerRect.xMin), Mathf.Abs(towerRect.xMax)) + _SIDE_MARGIN;
			viewHeight = Mathf.Max(viewHeight, extent * 2f / _zoomableCamera.camera.aspect);
		}

		float screenTowerLimit = Settings.game.maxTowerInScreen * viewHeight / _MIN_VIEW_HEIGHT;
		targetBottom = Mathf.Max(minBottom, _towerHeight - screenTowerLimit);
		targetTop = targetBottom + viewHeight;
	}
}
