/*
 * On Start, insets the attached RectTransform equally at top and bottom so it spans only
 * VISIBLE_SCREEN_RATIO of a 1080-high screen. For example, a ratio of 0.9 gives 54 at each edge.
 */
using UnityEngine;

public class HUDSafeZoneScaler : MonoBehaviour 
{
	private const int SCREEN_HEIGHT = 1080;

	void Start ()
	{
		RectTransform myTransform = gameObject.GetComponent<RectTransform>();

		float ratio = GamePositionHelper.VISIBLE_SCREEN_RATIO; 
		Vector2 offsetMinVal = myTransform.offsetMin;
		Vector2 offsetMaxVal = myTransform.offsetMax;
		
		offsetMinVal.y = (1-ratio) * SCREEN_HEIGHT / 2;
		offsetMaxVal.y = -(1-ratio) * SCREEN_HEIGHT / (float) 2;

		myTransform.offsetMin = offsetMinVal;
		myTransform.offsetMax = offsetMaxVal;
	}
}
