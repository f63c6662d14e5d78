/*
 * Fills the screen width with tinted cloud sprites that drift horizontally in a background layer.
 * The constructor runs _AddClouds three times, and each pass places one cloud per given name in
 * equal horizontal zones of the viewport, at random heights. When a CloudBehaviour reports that it
 * has passed the right edge, the layer moves it back beyond the left edge. Update runs the base
 * parallax first, then each cloud.
 */
using UnityEngine;
using System.Collections.Generic;

public class CloudLayer : BackgroundLayer {
    private List<CloudBehaviour> _clouds;
    private float _minXSpeed;
    private float _maxXSpeed;
    private float _minYPos;
    private float _maxYPos;
    private Camera _camera;
    private Color _tintColour;

    public CloudLayer(string[] cloudNames, float minXSpeed, float maxXSpeed, float minYPos, float maxYPos, Camera camera, string sortingLayer, float parallaxMultiplier, Color tintColour) : base(sortingLayer, parallaxMultiplier) {
        _minXSpeed = minXSpeed;
        _maxXSpeed = maxXSpeed;
        _minYPos = minYPos;
        _maxYPos = maxYPos;

        _clouds = new List<CloudBehaviour>();
        _camera = camera;
        _tintColour = tintColour;
        for (int i = 0; i < 3; i++) {
            // Passes a fresh copy each time because _AddClouds removes names as it uses them.
            _AddClouds(new List<string>(cloudNames));
        }
    }

    private void _AddClouds(List<string> cloudNames) {
        float maxX = _camera.ViewportToWorldPoint(new Vector3(1f, 0, 0)).x;
        // One zone per name: with 4 names, each zone is 0.25 of the viewport width.
        float NUM_ZONES = (float)cloudNames.Count;
        float ZONE_WIDTH = 1f / NUM_ZONES;

        float currentZoneX = 0f;
        // Stops when the names run out, so an empty list places nothing.
        while (currentZoneX <= 1f && cloudNames.Count > 0) {
            // Random x inside the current zone; for example, the third of 4 zones picks between
            // 0.5 and 0.75.
            float randomXPercent = UnityEngine.Random.Range(currentZoneX, currentZoneX + ZONE_WIDTH);
            string cloudName = cloudNames[UnityEngine.Random.Range(0, cloudNames.Count)];
            // Removes one occurrence of the chosen name so it is not picked again in this pass.
            cloudNames.Remove(cloudName);

            // minYPos and maxYPos are viewport fractions, not world units.
            Vector3 cloudPosition = _camera.ViewportToWorldPoint(new Vector3(randomXPercent, UnityEngine.Random.Range(1f * _minYPos, 1f * _maxYPos), 0));
            cloudPosition.z = 0f;

            GameObject cloudObject = Singleton<ResourceManager>.instance.InstantiateByName(cloudName, cloudPosition);
            cloudObject.GetComponent<SpriteRenderer>().color = _tintColour;
            WBTools.SetLayerRecursively(cloudObject, _layerContainer.layer);

            _clouds.Add(new CloudBehaviour(cloudObject, UnityEngine.Random.Range(_minXSpeed, _maxXSpeed), maxX));
            _clouds[_clouds.Count - 1].pastMaxX += _HandleCloudOffScreen;

            AddGameObject(cloudObject);

            currentZoneX += ZONE_WIDTH;
        }
    }

    public override void Update() {
        base.Update();
        foreach (CloudBehaviour cloud in _clouds) {
            cloud.Update();
        }
    }

    public void ChangeColour(Color newColour) {
        foreach (CloudBehaviour cloud in _clouds) {
            cloud.ChangeColour(newColour);
        }
    }

    public void ChangeSpeed(float amount) {
        foreach (CloudBehaviour cloud in _clouds) {
            cloud.ChangeSpeed(amount);
        }
    }

    private void _HandleCloudOffScreen(CloudBehaviour cloud, float cloudWidth) {
        // Places the cloud half its width to the left of the viewport's left edge, so it re-enters
        // from off screen.
        cloud.ResetCloud(_camera.ViewportToWorldPoint(new Vector3(0f, 0f, 0f)).x - (cloudWidth * 0.5f));
    }
}
