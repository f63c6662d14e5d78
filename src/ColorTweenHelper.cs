/*
 * Maps progress to one of several colours without blending; each entry covers a share of the 0–1
 * range proportional to its t.
 */
using UnityEngine;

public class ColorTweenHelper {
    private ColorTweenStruct[] _colors;

    private float _totalT;

    public ColorTweenHelper(ColorTweenStruct[] colors) {
        _colors = colors;

        _totalT = 0f;

        foreach (ColorTweenStruct item in colors) {
            _totalT += item.t;
        }
    }

    public Color GetColor(float progress) {
        // For example, weights 1, 2, 1 and progress 0.5 give t = 2, which selects the second
        // colour because its running total of 3 is the first to reach 2. Progress above 1 is
        // capped. An empty array throws on _colors[0].
        float t = Mathf.Min(_totalT, progress * _totalT);
        float runningTotal = 0f;

        foreach (ColorTweenStruct item in _colors) {
            runningTotal += item.t;

            if (runningTotal >= t) {
                return item.color;
            }
        }

        return _colors[0].color;
    }
}
