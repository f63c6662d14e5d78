/*
 * Starts an asynchronous load of the "Init" scene as soon as the object starts. The spinner stays
 * hidden unless loading has taken at least three seconds.
 */
using WizardBrick.Util;
using UnityEngine;

public class PreloaderBehaviour : MonoBehaviour {
	
  private const float _LOADING_TIME_LIMIT = 3f;

  private GameObject _spinner;

  private float _loadingTime;

  // MONO METHODS

  private void Start() {
    // Expects an object named "Spinner" to be in the scene.
    _spinner = GameObject.Find("Spinner");
    _spinner.SetActive(false);
    _loadingTime = 0f;

    _Start();
  }

  private void _Start() {
    MonoBehaviourSingleton<SceneManager>.instance.LoadSceneAsync("Init");
  }

  private void Update() {
    _loadingTime += Time.deltaTime;
    if (_loadingTime >= _LOADING_TIME_LIMIT) {
      _spinner.SetActive(true);
    }
  }

  private void _HandleInitDone(object obj) {
    _Start();
  }

  private void _HandleInitFailed(object obj) {
    _Start();
  }
}
