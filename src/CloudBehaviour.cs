/*
 * Moves one cloud GameObject rightward at its base speed times a multiplier. Once its x passes
 * maxXPos plus half its rendered width, it raises pastMaxX with itself and that width, so a
 * listener can move it back through ResetCloud.
 */
using System;
using UnityEngine;

public class CloudBehaviour : IUpdatable {
    public event Action<CloudBehaviour, float> pastMaxX;

    private GameObject _gameObject;
    private float _speed;
    private float _baseSpeed;
    private float _maxXPos;
    private Renderer _cloudRenderer;

    public CloudBehaviour(GameObject gameObject, float speed, float maxXPos) {
        _gameObject = gameObject;
        _baseSpeed = speed;
        _speed = 1f;
        _maxXPos = maxXPos;
        _cloudRenderer = _gameObject.GetComponent<Renderer>();

        Vector3 position = _gameObject.transform.position;
        // Lifts the cloud by half its rendered height, so the y passed in ends up half a height
        // below its position.
        position.y += _cloudRenderer.bounds.size.y / 2f;
        _gameObject.transform.position = position;
    }

    public void Update() {
        Vector3 position = _gameObject.transform.position;
        position.x += _baseSpeed * _speed * Time.deltaTime;
        _gameObject.transform.position = position;

        // For example, maxXPos 10 and width 4 fire once x exceeds 12. The event repeats every
        // frame until ResetCloud moves the cloud back.
        if (position.x > _maxXPos + (_cloudRenderer.bounds.size.x / 2f)) {
            _OnPastMaxX();
        }
    }

    public void ResetCloud(float newPosition) {
        Vector3 position = _gameObject.transform.position;
        position.x = newPosition;
        _gameObject.transform.position = position;
    }

    public void ChangeColour(Color newColour) {
        _gameObject.GetComponent<SpriteRenderer>().color = newColour;
    }

    /// <summary>
    /// Replaces the multiplier on the base speed rather than adding to it; the multiplier starts at
    /// 1.
    /// </summary>
    public void ChangeSpeed(float amount) {
        _speed = amount;
    }

    private void _OnPastMaxX() {
        if (pastMaxX != null) {
            pastMaxX(this, _cloudRenderer.bounds.size.x);
        }
    }
}
