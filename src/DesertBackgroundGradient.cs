/*
 * Builds a full-screen gradient quad behind the desert scene, colours it through MeshGradient, and
 * can blend between colour pairs over time. TweenColors sets target colours and drives _progress
 * from 0 to 1 with a DOTween. Each tween step re-lerps from the current colours to the targets,
 * and on completion the targets become the new current colours. Update keeps the quad at the
 * camera's height and sized to its view.
 */
using UnityEngine;
using DG.Tweening;

public class DesertBackgroundGradient : IUpdatable, ICleanup {
    public GameObject meshObject {
        get { return _meshObject; }
        private set { _meshObject = value; } 
    }

    private const float _BACKGROUND_Z_POSITION = 2.0f;

    private GameObject _meshObject;
    private MeshGradient _meshGradient;
    private Mesh _mesh;
    private Camera _camera;
    private float _progress;
    private Color _currentColorTop;
    private Color _currentColorBottom;
    private Color _targetColorTop;
    private Color _targetColorBottom;

    /// <summary>
    /// Colours are packed hex values, converted with ColorUtil.FromHex.
    /// </summary>
    public DesertBackgroundGradient(Camera camera, GameObject container, uint bottomColor = 0xF4E6B1, uint topColor = 0xFCDB90) {
        _meshObject = Singleton<ResourceManager>.instance.InstantiateByName("BACKGROUND_GRADIENT", Vector3.zero, container);
        _meshObject.transform.localPosition = new Vector3(0f, 0f, _BACKGROUND_Z_POSITION);
        // A quarter turn about z, which is why Update puts the view height on the x scale and the
        // view width on the y scale.
        _meshObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
        WBTools.SetLayerRecursively(meshObject, container.layer, WBTools.LayerType.ANY);

        _camera = camera;
        _currentColorTop = ColorUtil.FromHex(topColor);
        _currentColorBottom = ColorUtil.FromHex(bottomColor);
        _mesh = meshObject.GetComponent<MeshFilter>().mesh;
        _meshGradient = new MeshGradient(_mesh);
        _meshGradient.SetGradient(_currentColorBottom, _currentColorTop);
        MeshRenderer mr = _meshObject.GetComponent<MeshRenderer>();
        mr.sortingLayerName = "BackgroundLandscape";
        mr.sortingOrder = -5;
    }

    public void Cleanup() {
        if (_mesh != null) {
            // MeshFilter.mesh returns a per-object mesh instance, so it is destroyed separately
            // from the GameObject.
            GameObject.Destroy(_mesh);
        }
        GameObject.Destroy(_meshObject);
    }

    public void TweenColors(Color colorBottom, Color colorTop, float time) {
        _targetColorTop = colorTop;
        _targetColorBottom = colorBottom;
        // A zero time applies the targets at once, without a tween.
        if (time == 0.0f) {
            _progress = 1.0f;
        } else {
            _progress = 0f;
            DoTweenUtil.AddTween(
                this, 
                DOTween.To(() => _progress, x => _progress = x, 1, time)
                .OnUpdate(_UpdateGradient)
                .OnComplete(_HandleTweenColorsComplete)
            );
        }
        // Applies the current progress immediately, so the mesh matches the new state before the
        // first tween update.
        _UpdateGradient();
    }

    private void _UpdateGradient() {
        // With _progress at 0.5, each end sits halfway between its current and target colour.
        _meshGradient.SetGradient(Color.Lerp(_currentColorBottom, _targetColorBottom, _progress), Color.Lerp(_currentColorTop, _targetColorTop, _progress));
    }

    private void _HandleTweenColorsComplete() {
        _currentColorTop = _targetColorTop;
        _currentColorBottom = _targetColorBottom;
    }

    public void Update() {
        Vector3 newLocalPos = _meshObject.transform.localPosition;
        newLocalPos.y = _camera.transform.localPosition.y;
        _meshObject.transform.localPosition = newLocalPos;
        // Orthographic size is half the view height, so x spans the full height and y the full
        // width (height times aspect) before the rotation maps them onto the screen axes.
        _meshObject.transform.localScale = new Vector3(_camera.orthographicSize * 2.0f, _camera.orthographicSize * 2.0f * _camera.aspect, 1.0f);
    }
}
