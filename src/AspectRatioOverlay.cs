using UnityEngine;

/// <summary>
/// Bars over the screen edges, shown when the resolution's ratio is not the 16:9 the screens are
/// laid out for.
/// </summary>
public class AspectRatioOverlay : MonoBehaviour
{
	private const float _LAYOUT_RATIO = 16f / 9f;

	public void UpdateRatio(int width, int height)
	{
		bool showBars = Mathf.Abs((float)width / height - _LAYOUT_RATIO) > 0.01f;
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(showBars);
		}
	}
}
