/*
 * Lets each child sprite of the stretched desert gradient prefab be coloured or blended, using
 * colour lists matched to the children by index. Child SpriteRenderers are collected in child
 * order. TweenColors lerps every sprite from its current colour to its target as a DOTween moves
 * _progress from 0 to 1.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class DesertEndlessGradientsLayer : DesertGradientsLayer { 
    private List<SpriteRenderer> _sprites;
    private List<Color> _currentColors;
    private List<Color> _targetColors;
    private float _progress;

    public DesertEndlessGradientsLayer(Camera camera, string sortingLayerIn, float parallaxMultiplierIn = 1f, string resource = "DESERT_BACKGROUND_GRADIENTS", List<Color> startColors = null) : base(camera, sortingLayerIn, parallaxMultiplierIn, resource) { 
        _sprites = new List<SpriteRenderer>();
        // Given start colours become the current list and need one entry per child; otherwise each
        // child's existing colour is recorded.
        _currentColors = (startColors == null) ? new List<Color>() : startColors;
        for(int i = 0; i < _gradients.transform.childCount; i++) {
            GameObject child = _gradients.transform.GetChild(i).gameObject;
            SpriteRenderer childRenderer = child.GetComponent<SpriteRenderer>();
            _sprites.Add(childRenderer);
            Color colorMask = childRenderer.color;
            if (startColors == null) {
                _currentColors.Add(colorMask);
            } else {
                colorMask = startColors[i];
            }
            childRenderer.color = colorMask;
        }
    }

    public void SetStartColors(List<Color> colors) {
        _currentColors = colors;
        for (int i = 0; i < _sprites.Count; i++) {
            SpriteRenderer renderer = _sprites[i];
            // The list must have at least as many entries as there are sprites.
            renderer.color = _currentColors[i];
        }
    }

    public void TweenColors(List<Color> colors, float time) {
        _targetColors = colors;
        // A zero time applies the targets immediately.
        if(time == 0.0f) {
            _progress = 1.0f;
        } else {
            _progress = 0f;
            // The current list is not replaced when the tween ends; after construction,
            // SetStartColors is the only place here that replaces it.
            DoTweenUtil.AddTween(this, DOTween.To(() => _progress, x => _progress = x, 1, time)
                .OnUpdate(_UpdateGradient)
            );
        }
        _UpdateGradient();
    }

    private void _UpdateGradient() {
        for (int i = 0; i < _sprites.Count; i++) {
            SpriteRenderer renderer = _sprites[i];
            Color currentColor = _currentColors[i];
            Color targetColor = _targetColors[i];
            renderer.color = Color.Lerp(currentColor, targetColor, _progress);
        }
    }
}
