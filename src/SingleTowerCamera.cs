/// <summary>
/// A view of fixed height that stays on the floor until the tower passes the screen's tower limit
/// (Settings.game.maxTowerInScreen above the floor's bottom), then rises with it.
/// </summary>
public class SingleTowerCamera : AbstractTowerCamera
{
	private float _viewHeight;

	public SingleTowerCamera(float viewHeight)
	{
		_viewHeight = viewHeight;
	}

	protected override void _GetTargetSpan(out float targetTop, out float targetBottom)
	{
		targetBottom = UnityEngine.Mathf.Max(minBottom, _towerHeight - Settings.game.maxTowerInScreen);
		targetTop = targetBottom + _viewHeight;
	}
}
