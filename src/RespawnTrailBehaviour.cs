using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws an animated strip, length units long, as a procedural mesh that waves along a cosine, with
/// a fade that pulls back over effectTime. Start builds the mesh with one segment per unit of
/// length and scales the texture to match. Update rebuilds the mesh every frame from the current
/// length, so outside code can stretch it. OnDestroy frees the mesh and the registered material.
/// </summary>
public class RespawnTrailBehaviour : MonoBehaviour {

    private const float _TEXTURE_SCALE_PER_UNIT = 0.02f;
    private const float _LIGHTNING_HEIGHT = 0.5f;
    private const int _LIGHTNING_PART_SPEED = 5;
    private const string _TEXTURE_ID = "_MainTex";
    private Mesh _mesh;
    private float _time;

    public float length = 10f;
    public float effectTime = 0.5f;
    public float curve = 1f;

    void Start () {
        Material material = gameObject.GetComponent<Renderer>().material;

        MaterialUtil.AddMaterial(this, material);

        // The texture repeat grows with length, so 10 units gives 0.2 across.
        material.SetTextureScale(_TEXTURE_ID, new Vector2(length*_TEXTURE_SCALE_PER_UNIT, 1));
        MeshFilter filter = gameObject.GetComponent<MeshFilter>();
            
        // Parts are rounded up, so a length of 2.5 gives 3 segments of about 0.83 each.
        _mesh = _CreateMesh(length, _LIGHTNING_HEIGHT, Mathf.CeilToInt(length));
        filter.mesh = _mesh;
    }

    void OnDestroy()
    {
        if(_mesh != null)
        {
            Destroy(_mesh);
        }
        MaterialUtil.CleanupMaterials(this);
    }

    void Update () {
        if(_mesh != null) {
            _UpdateMesh(length, _LIGHTNING_HEIGHT, Mathf.CeilToInt(length));
        }
    }

    private void _UpdateMesh(float width, float height, int parts) {
        _mesh.Clear();

        // The countdown keeps falling below zero, and the alpha test then hides every column.
        _time -= Time.deltaTime;

        float offset = width / parts;

        List<Vector3> vertices = new List<Vector3>();
        for (int i = 0; i <= parts; i++) {
            float x = i * offset;
            // Each column's two vertices sit height apart around cos(x × curve), which bends the
            // strip into a wave.
            vertices.Add(new Vector3(x, Mathf.Cos(x*curve) + -height/2));
            vertices.Add(new Vector3(x, Mathf.Cos(x * curve) + height/2));
        }
        _mesh.vertices = vertices.ToArray();

        List<Vector2> uvs = new List<Vector2>();
        for (int i = 0; i <= parts; i++) {
            uvs.Add(new Vector2((float)i / parts, 0));
            uvs.Add(new Vector2((float)i / parts, 1));
        }
        _mesh.uv = uvs.ToArray();

        List<int> triangles = new List<int>();
        // Two triangles per segment join the bottom and top pairs of neighbouring columns; vertex
        // 2i is the bottom and 2i+1 is the top.
        for (int i = 0; i < parts; i++) {
            int side = i * 2;
            triangles.Add(side + 0);
            triangles.Add(side + 2);
            triangles.Add(side + 1);
            triangles.Add(side + 1);
            triangles.Add(side + 2);
            triangles.Add(side + 3);
        }
        _mesh.triangles = triangles.ToArray();

        // Colours are only written when effectTime is positive, which also keeps the division
        // below away from zero.
        if (effectTime > 0) {
            List<Color> uvs2 = new List<Color>();
            for (int i = 0; i <= parts; i++) {
                // Column i is drawn at alpha 0.8 when (parts − i) / parts is below the fraction of
                // time left, and hidden otherwise. For example, with 10 parts at half time,
                // columns 6 to 10 show, so the visible part shrinks toward the far end.
                uvs2.Add(new Color(1f, 1f, 1f, ((float)(parts - i) / parts) < (_time / effectTime) ? 0.8f : 0));
                uvs2.Add(new Color(1f, 1f, 1f, ((float)(parts - i) / parts) < (_time / effectTime) ? 0.8f : 0));
            }
            _mesh.colors = uvs2.ToArray();
        }
    }

    private Mesh _CreateMesh(float width, float height, int parts) {
        float offset = width / parts;

        Mesh theMesh = new Mesh();
        theMesh.name = "ScriptedMesh";

        List<Vector3> vertices = new List<Vector3>();
        for (int i = 0; i <= parts; i++) {
            float x = i * offset;
            vertices.Add(new Vector3(x, -height / 2));
            vertices.Add(new Vector3(x, height / 2));
        }
        theMesh.vertices = vertices.ToArray();

        List<Vector2> uvs = new List<Vector2>();
        for (int i = 0; i <= parts; i++) {
            uvs.Add(new Vector2((float)i / parts, 0));
            uvs.Add(new Vector2((float)i / parts, 1));
        }
        theMesh.uv = uvs.ToArray();

        List<int> triangles = new List<int>();
        for (int i = 0; i < parts; i++) {
            int side = i * 2;
            triangles.Add(side + 0);
            triangles.Add(side + 2);
            triangles.Add(side + 1);
            triangles.Add(side + 1);
            triangles.Add(side + 2);
            triangles.Add(side + 3);
        }
        theMesh.triangles = triangles.ToArray();

        if (effectTime > 0) {
            List<Color> uvs2 = new List<Color>();
            for (int i = 0; i <= parts; i++) {
                uvs2.Add(Color.white);
                uvs2.Add(Color.white);
            }
            theMesh.colors = uvs2.ToArray();
        }

        theMesh.RecalculateNormals();

        // The fade countdown starts when the mesh is built.
        _time = effectTime;

        return theMesh;
    }
}
