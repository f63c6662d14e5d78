/*
 * Colours a mesh's vertices by interpolating between two colours using each vertex's u texture
 * coordinate.
 */
using UnityEngine;

public class MeshGradient {
    private Mesh _mesh;
    public MeshGradient(Mesh mesh) {
        _mesh = mesh;
    }

    public void SetGradient(Color bottomColor, Color topColor) {
        Vector2[] uv = _mesh.uv;
        Color[] colors = new Color[uv.Length];
        for(int i = 0; i < uv.Length; i++) {
            // A u of 0 gives the bottom colour, 1 the top, and 0.25 a quarter of the way between
            // them.
            colors[i] = Color.Lerp(bottomColor, topColor, uv[i].x);
        }
        _mesh.colors = colors;
    }
}
