/*
 * Draws a full-screen colour gradient: the BACKGROUND_GRADIENT prefab is instantiated under a
 * container and coloured through MeshGradient. Each Update re-centres it on the camera's y and
 * scales it to the camera's view. ChangeColours recolours it, and Cleanup destroys the mesh copy
 * and the object.
 */
using UnityEngine;

public class BackgroundGradient : IUpdatable, ICleanup {
    private const float _BACKGROUND_Z_POSITION = 2f;

    private GameObject _meshObject;
    private MeshGradient _meshGradient;
    private Camera _camera;

    private Color _currentTopColor;
    private Color _currentBottomColor;

    private Mesh _mesh;

    public BackgroundGradient(Camera camera, GameObject container, Color topColour, Color bottomColour) {
        _meshObject = Singleton<ResourceManager>.instance.InstantiateByName("BACKGROUND_GRADIENT", Vector3.zero, container);

        _meshObject.transform.localPosition = new Vector3(0f, 0f, _BACKGROUND_Z_POSITION);
        _meshObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0, 90f));
        WBTools.SetLayerRecursively(_meshObject, container.layer, WBTools.LayerType.ANY);


        _camera = camera;

        _mesh = meshObject.GetComponent<MeshFilter>().mesh;
        _meshGradient = new MeshGradient(_mesh);

        _currentBottomColor = bottomColour;
        _currentTopColor = topColour;
        // SetGradient takes the bottom colour first and then the top colour, the reverse of the
        // constructor's parameter order.
        _meshGradient.SetGradient(_currentBottomColor, _currentTopColor);
    }

    public GameObject meshObject {
        get {
            return _meshObject;
        }
        private set {
            _meshObject = value;
        }
    }

    public void Cleanup() {
        if (_mesh != null) {
            // In Unity, MeshFilter.mesh returns a per-object copy that is not freed together with
            // the GameObject, so it is destroyed here.
            GameObject.Destroy(_mesh);
        }

        GameObject.Destroy(_meshObject);
    }

    public void Update() {
        Vector3 position = _meshObject.transform.localPosition;
        position.y = _camera.transform.localPosition.y;
        _meshObject.transform.localPosition = position;

        // 2 × orthographicSize is the visible height, and that times aspect is the visible width.
        // The 90° turn about z swaps local x and y, so x gets the height and y the width; for
        // example, size 5 and aspect 1.6 give scale (10, 16, 1).
        _meshObject.transform.localScale = new Vector3(_camera.orthographicSize * 2f, _camera.orthographicSize * 2f * _camera.aspect, 1f);
    }

    public void ChangeColours(Color topColour, Color bottomColour) {
        _currentBottomColor = bottomColour;
        _currentTopColor = topColour;
        _meshGradient.SetGradient(_currentBottomColor, _currentTopColor);
    }
}
