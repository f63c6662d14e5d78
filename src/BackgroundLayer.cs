/*
 * Groups sprites under one container object on a shared sorting layer and scrolls that container
 * vertically as a zoomable camera moves, scaled by a parallax multiplier. AddGameObject retags
 * each object's renderers and Unity layer and parents it to the container. Assigning
 * zoomableCamera records a baseline, and each Update positions the layer against that baseline.
 */
using UnityEngine;

public class BackgroundLayer : ICleanup, IUpdatable {
    public readonly string sortingLayer;
    public float parallaxMultiplier;

    private ZoomableCamera _zoomableCamera;
    public ZoomableCamera zoomableCamera {
        get { return _zoomableCamera; }
        set { _SetZoomableCamera(value); }
    }

    protected DataModelFloat _cameraOffsetModel;
    public DataModelFloat cameraOffsetModel { set { _SetCameraOffsetModel(value); } }

    protected GameObject _layerContainer;

    /// <summary>
    /// Camera bottom and orthographic size captured when the camera is assigned; Update measures
    /// movement from these.
    /// </summary>
    private float _initialPosition;
    private float _initialZoom;
    protected bool _usingCameraOffset;
    protected float _zoom;

    public BackgroundLayer(string sortingLayerIn, float parallaxMultiplierIn = 1f) {
        sortingLayer = sortingLayerIn;
        parallaxMultiplier = parallaxMultiplierIn;

        _layerContainer = new GameObject();
        _layerContainer.name = sortingLayer;

        _zoom = 1f;
    }

    public virtual void Cleanup() {
        GameObject.Destroy(_layerContainer);
    }

    public virtual void AddGameObject(GameObject gameObject, int layer = -1) {
        if (gameObject == null) {
            throw new System.Exception("Attempted to add a null GameObject to BackgroundLayer");
        }

        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        if (renderers != null && renderers.Length > 0) {
            foreach (Renderer renderer in renderers) {
                renderer.sortingLayerName = sortingLayer;
            }
        }

        gameObject.transform.parent = _layerContainer.transform;

        // -1 means no layer was given, so the container's own Unity layer is used.
        layer = (layer == -1) ? _layerContainer.layer : layer;
        WBTools.SetLayerRecursively(gameObject, layer);
    }

    public void SetParent(GameObject parentContainer) {
        _layerContainer.transform.parent = parentContainer.transform;
        WBTools.SetLayerRecursively(parentContainer, parentContainer.layer);
    }

    public virtual void Update() {
        if (zoomableCamera != null) {
            // Ratio of starting size to current size, so zooming in (a smaller orthographic size)
            // gives a value above 1.
            _zoom = _initialZoom / zoomableCamera.camera.orthographicSize;
            float bottom = zoomableCamera.bottom + ((_cameraOffsetModel != null) ? _cameraOffsetModel.value : 0f);
            float newPosition = bottom - _initialPosition;
            Vector3 newLocalPosition = _layerContainer.transform.localPosition;
            // Negated and scaled offset: if the bottom is 4 above the baseline and the multiplier
            // is 0.5, localPosition.y becomes -2.
            newLocalPosition.y = -newPosition * parallaxMultiplier;
            _layerContainer.transform.localPosition = newLocalPosition;
        }
    }

    private void _SetZoomableCamera(ZoomableCamera value) {
        _zoomableCamera = value;
        // Reads the camera at once, so the assigned value must not be null.
        _initialPosition = _zoomableCamera.bottom;
        _initialZoom = _zoomableCamera.camera.orthographicSize;
    }

    private void _SetCameraOffsetModel(DataModelFloat value) {
        _cameraOffsetModel = value;
        if (_cameraOffsetModel != null) {
            _usingCameraOffset = true;
        }
    }
}
