/*
 * Builds one background or foreground: a container object replaced by name, an orthographic camera
 * parented under it whose culling mask admits a single layer, and an ordered list of
 * BackgroundLayer objects. The constructor sets these up and then calls the virtual _AddLayers,
 * where subclasses register layers through _AddLayer. That call runs before the subclass
 * constructor body, so subclass settings such as camera depth are applied afterwards. Update and
 * Cleanup pass on to each layer in insertion order, and the zoomableCamera and cameraOffsetModel
 * setters push their value to every layer already added.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractBackground : IUpdatable, ICleanup, IInjectable {
    public float progress;

    protected GameObject _container;
    protected List<BackgroundLayer> _layers;
    protected ZoomableCamera _zoomableCamera;

    protected DataModelFloat _cameraOffsetModel;

    protected Camera _camera;

    public AbstractBackground(ZoomableCamera zoomableCameraIn, string layerName, string cameraName, string containerName) {
        // Any existing object with this name is destroyed, so a second background with the same
        // container name replaces the first one's container. Unity defers the destroy until the
        // end of the frame.
        _container = GameObject.Find(containerName);

        if (_container != null) {
            GameObject.Destroy(_container);
        }

        _container = new GameObject();
        _container.name = containerName;

        // This must exist before the zoomableCamera setter below runs, because the setter loops
        // over _layers.
        _layers = new List<BackgroundLayer>();

        int layer = LayerMask.NameToLayer(layerName);
        _container.layer = layer;

        zoomableCamera = zoomableCameraIn;

        _camera = _CreateCamera(cameraName, layer);
        _camera.orthographic = true;
        _camera.farClipPlane = zoomableCamera.camera.farClipPlane;

        _camera.transform.parent = _container.transform;
        _camera.transform.localPosition = new Vector3(0f, 0f, zoomableCamera.camera.transform.localPosition.z);
        _camera.orthographicSize = zoomableCamera.camera.orthographicSize;

        // Renders only the named layer; for example, layer 8 gives mask 256.
        _camera.cullingMask = 1 << layer;

        _AddLayers();
    }

    public ZoomableCamera zoomableCamera {
        get {
            return _zoomableCamera;
        }
        set {
            _SetZoomableCamera(value);
        }
    }

    public DataModelFloat cameraOffsetModel {
        set {
            _SetCameraOffsetModel(value);
        }
    }

    /// <summary>
    /// The camera is a child of the container, so destroying the container removes the camera as
    /// well.
    /// </summary>
    public virtual void Cleanup() {
        for (int i = 0; i < _layers.Count; i++) {
            _layers[i].Cleanup();
        }

        _layers.Clear();

        GameObject.Destroy(_container);
    }

    public virtual void Update() {
        for (int i = 0; i < _layers.Count; i++) {
            _layers[i].Update();
        }
    }

    /// <summary>
    /// Layers added during construction receive a null offset model, because _cameraOffsetModel is
    /// set only later through the cameraOffsetModel setter, which then hands it to every layer.
    /// </summary>
    protected BackgroundLayer _AddLayer(BackgroundLayer layer) {
        _layers.Add(layer);

        layer.SetParent(_container);
        layer.zoomableCamera = _zoomableCamera;
        layer.cameraOffsetModel = _cameraOffsetModel;

        return layer;
    }

    protected virtual Camera _CreateCamera(string cameraName, int layer) {
        GameObject cameraObject = new GameObject();
        cameraObject.name = cameraName;
        WBTools.SetLayerRecursively(cameraObject, layer, WBTools.LayerType.ANY);

        Camera camera = cameraObject.AddComponent<Camera>();
        FixedRatioCameraHelper fixedRatioCameraHelper = cameraObject.AddComponent<FixedRatioCameraHelper>();

        return camera;
    }

    protected virtual void _AddLayers() {
    }

    private void _SetZoomableCamera(ZoomableCamera value) {
        _zoomableCamera = value;

        for (int i = 0; i < _layers.Count; i++) {
            _layers[i].zoomableCamera = _zoomableCamera;
        }
    }

    private void _SetCameraOffsetModel(DataModelFloat value) {
        _cameraOffsetModel = value;

        for (int i = 0; i < _layers.Count; i++) {
            _layers[i].cameraOffsetModel = _cameraOffsetModel;
        }
    }
}
