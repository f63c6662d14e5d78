/*
 * Once, at Start, scales its RectTransform uniformly in x and y by the visible screen ratio,
 * leaving z at 1.
 */
using UnityEngine;

public class UISafeZoneScaler : MonoBehaviour
{
    void Start()
    {
        RectTransform rect = gameObject.GetComponent<RectTransform>();

        float ratio = GamePositionHelper.VISIBLE_SCREEN_RATIO;

        rect.transform.localScale = new Vector3(ratio, ratio, 1);
    }
}
