/*
 * Moves an island object up and down between random offsets around its starting height, using
 * chained DOTween tweens. Each frame it passes the island's distance from that height to the
 * material's _BobAmount shader property. The constructor picks a random first direction, and each
 * tween's completion starts the opposite one. Cleanup kills the running tween and releases the
 * material through MaterialUtil.
 */
using UnityEngine;
using DG.Tweening;

public class BobbingIsland : IUpdatable, ICleanup {
    private const float _MIN_TIME = 2.5f;
    private const float _MAX_TIME = 4f;
    private const float _MAX_DISTANCE = 0.4f;
    private const float _MIN_DISTANCE = 0.2f;

    private GameObject _gameObject;
    private float _originalY;
    private Material _material;
    private SpriteRenderer _renderer;
    Tweener _bobTween;

    public BobbingIsland(GameObject islandObject) {
        _gameObject = islandObject;
        _renderer = _gameObject.GetComponentInChildren<SpriteRenderer>();
        _material = _renderer.material;
        MaterialUtil.AddMaterial(this, _material);
        // Rest height that every bob target is measured from, so the motion never drifts.
        _originalY = _gameObject.transform.localPosition.y;

        // Random.Range with int bounds excludes the upper bound, so this is an even 50/50 choice.
        if (UnityEngine.Random.Range(0, 2) == 0) {
            _BobUp();
        } else {
            _BobDown();
        }
    }

    public void Cleanup() {
        MaterialUtil.CleanupMaterials(this);
        _CleanupBobTween();
    }

    private void _CleanupBobTween() {
        if (_bobTween != null && _bobTween.IsActive()) {
            _bobTween.Kill();
        }
        _bobTween = null;
    }

    public void Update() {
        // Displacement below the rest height divided by sprite height; for example, 0.2 below with
        // a 2-unit-tall sprite gives 0.1, and it is negative while above.
        float currentBob = (_originalY - _gameObject.transform.localPosition.y) / (_renderer.bounds.max.y - _renderer.bounds.min.y);
        _material.SetFloat("_BobAmount", currentBob);
    }

    public void ChangeColour(Color newColour) {
        _renderer.color = newColour;
    }

    void _BobDown() {
        // Kills any running tween and clears the reference before the next leg starts.
        _CleanupBobTween();
        _bobTween = _gameObject.transform.DOLocalMoveY(_originalY - UnityEngine.Random.Range(_MIN_DISTANCE, _MAX_DISTANCE), UnityEngine.Random.Range(_MIN_TIME, _MAX_TIME), false)
            .SetEase(Ease.InOutQuad)
            .OnComplete(_BobUp);
    }

    void _BobUp() {
        _CleanupBobTween();
        _bobTween = _gameObject.transform.DOLocalMoveY(_originalY + UnityEngine.Random.Range(_MIN_DISTANCE, _MAX_DISTANCE), UnityEngine.Random.Range(_MIN_TIME, _MAX_TIME), false)
            .SetEase(Ease.InOutQuad)
            .OnComplete(_BobDown);
    }
}
