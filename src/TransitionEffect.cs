/*
 * Screen fade effect. Setup places a black overlay and a hidden spinner under the UI root. _Start
 * tweens the overlay's alpha to 0 for a transition in or to 1 for a transition out. Input is off
 * from Setup until the fade ends or, for a transition out, until a short input timer runs out.
 * _Start reports completion at once, and the fade reports finish later. The public Update drives
 * both the input timer and the spinner delay, so it must be called each frame.
 */
#region

using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

#endregion

public class TransitionEffect : AbstractEffect
{
    #region Consts

    private const float _TRANSITION_TIME = 0.076831f;

    /// <summary>
    /// Seconds into a transition out before the spinner appears.
    /// </summary>
    private const float _TRANSITION_OUT_TIME_LIMIT = 3f;

    /// <summary>
    /// Seconds before the fade begins. For a transition out, it is also added to the input timer
    /// length.
    /// </summary>
    public float delay;

    #endregion

    #region Data

    private bool _transitionIn;

    private GameObject _blackScreen;
    private Tweener _fadeTween;
    private Timer _inputTimer;
    private GameObject _spinner;
    /// <summary>
    /// Time since _Start, counted only for a transition out; KillSpinner resets it.
    /// </summary>
    private float _transitionOutTime;

    #endregion

    #region Implemented Functions

    public TransitionEffect(bool transitionIn = false)
    {
        _transitionIn = transitionIn;
    }

    protected override void _Cleanup()
    {
        // PartialCleanup stops the tween and timer and turns input back on before the objects are
        // destroyed.
        PartialCleanup();

        GameObject.Destroy(_spinner);
        GameObject.Destroy(_blackScreen);
    }

    public void Update()
    {
        if (_inputTimer != null)
        {
            _inputTimer.Update();
        }

        if (!_transitionIn)
        {
            _transitionOutTime += Time.deltaTime;
            // For example, after 3.1 s of Update calls the spinner appears, and KillSpinner lets
            // it reappear 3 s later.
            if (!_spinner.activeSelf && _transitionOutTime > _TRANSITION_OUT_TIME_LIMIT)
            {
                _spinner.SetActive(true);
            }
        }
    }

    public void Setup()
    {
        // Runs once; later calls keep the existing objects.
        if (_blackScreen != null)
        {
            return;
        }

        GameObject uiRootObject = GameObject.Find("UI Root");

        if (uiRootObject == null)
        {
            // Fallback parent when the scene has no UI Root.
            uiRootObject = GameObject.Find("UI HUD/Container");
        }

        _blackScreen =
            Singleton<ResourceManager>.instance.InstantiateByName("BLACK_SCREEN", Vector3.zero, uiRootObject);

        _spinner = Singleton<ResourceManager>.instance.InstantiateByName("SPINNER", Vector3.zero, uiRootObject);
        RectTransform rect = _spinner.GetComponent<RectTransform>();
        // Anchored to the bottom-right corner, 100 units in from each edge.
        rect.anchorMin = new Vector2(1, 0);
        rect.anchorMax = new Vector2(1, 0);
        rect.anchoredPosition = new Vector2(-100, 100);
        _spinner.SetActive(false);

        Image bgImage = _blackScreen.GetComponent<Image>();
        // A transition in starts opaque and fades out, while a transition out starts clear and
        // fades to black.
        if (_transitionIn)
        {
            Color color = bgImage.color;
            color.a = 1;
            bgImage.color = color;
        }
        else
        {
            bgImage.color = Color.clear;
        }

        // Input goes off here, so calling Setup early blocks input from that moment.
        Singleton<InputActionManager>.instance.inputEnabled = false;
    }

    public void KillSpinner()
    {
        _transitionOutTime = 0f;
        _spinner.SetActive(false);
    }

    public void PartialCleanup()
    {
        _spinner.SetActive(false);

        // The tween is killed only while it is still active; a finished or killed tween is just
        // dropped.
        if (_fadeTween != null && _fadeTween.IsActive())
        {
            _fadeTween.Kill();
        }

        _fadeTween = null;

        if (_inputTimer != null)
        {
            _inputTimer.complete -= _HandleInputTimerComplete;
            _inputTimer = null;
        }

        Singleton<InputActionManager>.instance.inputEnabled = true;
    }

    protected override void _Start()
    {
        if (_blackScreen == null)
        {
            Setup();
        }

        _blackScreen.SetActive(true);

        Image image = _blackScreen.GetComponent<Image>();

        if (!_transitionIn)
        {
            // For a transition out, input returns when this timer ends, shortly after the delay,
            // rather than at the end of the fade.
            _inputTimer = new Timer(delay + 0.0230493f);
            _inputTimer.complete += _HandleInputTimerComplete;
        }

        _transitionOutTime = 0f;

        float toAlpha = _transitionIn ? 0 : 1;

        // SetUpdate(true) runs the tween on unscaled time, so the fade still plays while
        // Time.timeScale is 0.
        _fadeTween = image.DOFade(toAlpha, _TRANSITION_TIME).SetDelay(delay).OnComplete(_HandleFadeComplete)
            .SetUpdate(true);

        // Completion is reported as soon as the fade is scheduled; _OnFinish follows when the fade
        // ends.
        _OnComplete();
    }

    private void _HandleFadeComplete()
    {
        Singleton<InputActionManager>.instance.inputEnabled = true;

        if (_transitionIn)
        {
            // Only a transition in hides the overlay at the end; after a transition out the black
            // screen stays up until cleanup.
            _blackScreen.SetActive(false);
        }

        _OnFinish();
    }

    private void _HandleInputTimerComplete(Timer obj)
    {
        // Unhooked so the timer's completion affects input only once.
        _inputTimer.complete -= _HandleInputTimerComplete;
        Singleton<InputActionManager>.instance.inputEnabled = true;
    }

    #endregion
}
