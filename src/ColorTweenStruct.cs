/*
 * Pairs a colour with the weight t that ColorTweenHelper sums to divide progress between colours.
 */
using UnityEngine;

public class ColorTweenStruct {

    public ColorTweenStruct(Color colorIn, float tIn) {
        color = colorIn;
        t = tIn;
    }

    public Color color { get; private set; }
    public float t { get; private set; }
}
