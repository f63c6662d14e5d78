/*
 * Shows a sun whose shader gradient can be moved toward a new color. Eclipse sets a target color.
 * With time 0 it jumps straight to the target; otherwise it tweens _progress from 0 to 1 and
 * reapplies the amount and the blended color on every tween update. When the tween completes, the
 * target becomes the current color, so the next Eclipse starts from it.
 */
using UnityEngine;
using DG.Tweening;

public class SunEndlessLayer : BackgroundLayer
{
    private GameObject _sun;
    private Material _material;
    private float _progress;
    private Color _currentColor;
    private Color _targetColor;

    public SunEndlessLayer(Camera camera, string sortingLayer, float parallaxMultiplier) : base(sortingLayer, parallaxMultiplier)
    {
        _sun = Singleton<ResourceManager>.instance.InstantiateByName("DESERT_ENDLESS_SUN", Vector3.zero, null);
        _sun.transform.localPosition = new Vector3(0, 9, 0);

        GameObject sunImageHolder = WBTools.FindChildByName(_sun, "SunGraphic");
        MeshRenderer mr = sunImageHolder.GetComponent<MeshRenderer>();
        mr.sortingLayerName = "BackgroundLandscape";
        mr.sortingOrder = 5;
        // Renderer.material gives this renderer its own material instance, so the shader changes
        // touch only this sun.
        _material = mr.material;
        _currentColor = _material.GetColor("_GradientColor");

        AddGameObject(_sun);
    }

    public void Eclipse(Color targetColor, float time)
    {
        _targetColor = targetColor;

        // In the zero-time branch, _currentColor is not updated, so a later Eclipse still blends
        // from the older color.
        if(time == 0)
        {
            _progress = 1;
        }
        else
        {
            _progress = 0;
            // OutExpo makes most of the change happen early. At _progress 0.5, the color is
            // halfway between current and target.
            DoTweenUtil.AddTween(this, DOTween.To(() => { return _progress; }, x => _progress = x, 1, time).SetEase(Ease.OutExpo).OnUpdate(_UpdateGradient).OnComplete(_HandleTweenColorsComplete));
        }

        _UpdateGradient();
    }

    private void _UpdateGradient()
    {
        _material.SetFloat("_Amount", _progress);
        _material.SetColor("_GradientColor", Color.Lerp(_currentColor, _targetColor, _progress));
    }

    private void _HandleTweenColorsComplete()
    {
        _currentColor = _targetColor;
    }
}
