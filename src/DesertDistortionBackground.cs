/*
 * Post-process pass at depth 3, between the desert camera (2) and the laser camera (4). It
 * attaches PostProcessMonoBehaviour to its camera and assigns the DESERT_DISTORTION_MATERIAL
 * resource; it adds no layers.
 */
using UnityEngine;

public class DesertDistortionBackground : AbstractBackground {
    private PostProcessMonoBehaviour _postProcessMonoBehaviour;

    public DesertDistortionBackground(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Background", BackgroundCameraNames.DESERT_DISTORTION, BackgroundContainerNames.DESERT_DISTORTION) {
        _postProcessMonoBehaviour = _camera.gameObject.AddComponent<PostProcessMonoBehaviour>();

        _camera.depth = 3f;
        _camera.clearFlags = CameraClearFlags.Depth;

        _container.transform.position = new Vector3(0, 0f, 300f);

        // The cast throws InvalidCastException if that resource is not a Material.
        _postProcessMonoBehaviour.material = (Material)Singleton<ResourceManager>.instance.GetRawByName("DESERT_DISTORTION_MATERIAL");
    }

    protected override void _AddLayers() {
    }
}
