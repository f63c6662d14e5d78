/*
 * Rotates its transform in a repeating cycle. It tweens 15 degrees forward, then swings 105
 * degrees back, for a net quarter turn, then waits 0.6 s on a Timer before starting again. Each
 * tween feeds an angle value to _UpdateBrickRotation, which applies only the change since the last
 * step.
 */
using DG.Tweening;
using UnityEngine;

public class Spinner : WBMonoBehaviour {
  private const float _TIME = 0.6f;
  private const float _FEED_FORWARD_TIME = 0.2f;
  private const float _ROTATION_TIME = 0.45f;

  private Tweener _tweener;
  private Timer _timer;
  private float _prevRotation;
  private bool _active = true;

  private void Start() {
    _Rotate();
  }

  public override void Cleanup() {
    _CleanupTweener();
    _CleanupTimer();
  }

  private void _CleanupTimer() {
    if (_timer != null) {
      _timer.complete -= _HandleTimerComplete;
      _timer = null;
    }
  }

  private void _CleanupTweener() {
    if (_tweener != null && _tweener.IsActive()) {
      _tweener.Kill();
    }
    _tweener = null;
  }

  public void Update() {
    // The timer exists only during the pause between cycles and advances only through this method.
    if (_active && _timer != null) {
      _timer.Update();
    }
  }

  private void _Rotate() {
    _CleanupTimer();
    // Example: starting at 0 degrees, this step tweens the angle from 0 to 15.
    float newAngle = transform.rotation.eulerAngles.z + 15;
    _prevRotation = transform.rotation.eulerAngles.z;

    _CleanupTweener();
    _tweener = DOTween.To(_UpdateBrickRotation, transform.rotation.eulerAngles.z, newAngle, _FEED_FORWARD_TIME).SetEase(Ease.InOutElastic).OnComplete(_HandleFeedForwardComplete);
  }

  private void _UpdateBrickRotation(float rotation) {
    // Applies only the delta, so a tween value of 10 after a stored 4 rotates by 6. The stored
    // angle is then read back from the transform.
    float angle = rotation - _prevRotation;
    transform.Rotate(0, 0, angle);
    _prevRotation = transform.rotation.eulerAngles.z;
  }

  private void _HandleTimerComplete(Timer timer) {
    _CleanupTimer();
    _Rotate();
  }

  private void _HandleFeedForwardComplete() {
    // From 15 degrees this targets -90, swinging 105 degrees back past the start.
    float newAngle = transform.rotation.eulerAngles.z - 15 - 90;

    _CleanupTweener();
    _tweener = DOTween.To(_UpdateBrickRotation, transform.rotation.eulerAngles.z, newAngle, _ROTATION_TIME).SetEase(Ease.InOutElastic).OnComplete(_HandleRotateComplete);
  }

  private void _HandleRotateComplete() {
    // Starts the 0.6 s pause; when it completes, _Rotate begins the next cycle.
    _timer = new Timer(_TIME, false);
    _timer.complete += _HandleTimerComplete;
  }
}
