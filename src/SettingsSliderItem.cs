/*
 * Drives a settings slider row stepping a 0..1 model value in tenths. LEFT/RIGHT presses and the
 * next/previous buttons move the value one step. Holding a direction starts a 0.2-second Timer,
 * and each time it completes it steps again until the model reports clamping. Clicking the bar
 * maps the click position to a value. Timers only advance when Update is called, which
 * SettingsListSelectElementComponent forwards each frame. Disable and key release drop them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SettingsSliderItem : SettingsItem
{
    /// <summary>
    /// Pixel width of the full fill, matching the value * 10 * 19 used in _UpdateView.
    /// </summary>
    private const float _SLIDER_WIDTH = 190f;
    /// <summary>
    /// Horizontal distance subtracted from a click's local x before it is turned into a value.
    /// </summary>
    private const float _FILL_X_OFFSET = 30f;
    private const float _SLIDER_FILL_DELAY = 0.2f;

    private BasePopup _popup;
    private SettingsSliderSelectModel _sliderModel;
    private MouseEventHandler _nextMouseHandler;
    private MouseEventHandler _previousMouseHandler;
    private MouseEventHandler _valueMouseHandler;
    private RectTransform _fillTransform;
    private RectTransform _valueTransform;
    private Timer _rightTimer;
    private Timer _leftTimer;

    public SettingsSliderItem(GameObject skin, SelectModel model) : base(skin, model)
    {
        _sliderModel = (SettingsSliderSelectModel)model;

        _fillTransform = WBTools.FindChildByName(skin, "Setting/Value/Fill").GetComponent<RectTransform>();
        _valueTransform = WBTools.FindChildByName(skin, "Setting/Value").GetComponent<RectTransform>();
        _valueMouseHandler = WBTools.FindChildByName(skin, "Setting/Value").AddComponent<MouseEventHandler>();
        _valueMouseHandler.click += _HandleValueClicked;

        _nextMouseHandler = WBTools.FindChildByName(skin, "Setting/ButtonNext").AddComponent<MouseEventHandler>();
        _nextMouseHandler.click += _HandleNextClicked;

        _previousMouseHandler = WBTools.FindChildByName(skin, "Setting/ButtonPrevious").AddComponent<MouseEventHandler>();
        _previousMouseHandler.click += _HandlePreviousClicked;

        _UpdateView();
    }

    public override void Cleanup()
    {
        if(_nextMouseHandler != null)
        {
            _nextMouseHandler.click -= _HandleNextClicked;
        }

        if (_previousMouseHandler != null)
        {
            _previousMouseHandler.click -= _HandlePreviousClicked;
        }

        if (_valueMouseHandler != null)
        {
            _valueMouseHandler.click -= _HandleValueClicked;
        }

        if (_rightTimer != null) {
            _rightTimer.complete -= _HandleRightTimerComplete;
        }

        if (_leftTimer != null) {
            _leftTimer.complete -= _HandleLeftTimerComplete;
        }

        base.Cleanup();
    }

    public override bool HandleAction(string actionId, float value)
    {
        // A press starts the repeat timer only if the step was not clamped, so a press at the
        // limit does not begin repeating. The action is consumed either way.
        if (actionId == "LEFT" && value > 0f && _leftTimer == null)
        {
            if (_sliderModel.SetValue(_sliderModel.value - 0.1f)) {
                _leftTimer = new Timer(_SLIDER_FILL_DELAY, false);
                _leftTimer.complete += _HandleLeftTimerComplete;
                _UpdateView();
                _PlayUIAudio();
            }

            return true;
        }
        else if (actionId == "LEFT" && value == 0f)
        {
            if (_leftTimer != null) {
                _leftTimer.complete -= _HandleLeftTimerComplete;
            }

            _leftTimer = null;
            return true;
        }
        else if (actionId == "RIGHT" && value > 0f  && _rightTimer == null)
        {
            if (_sliderModel.SetValue(_sliderModel.value + 0.1f)) {
                _rightTimer = new Timer(_SLIDER_FILL_DELAY, false);
                _rightTimer.complete += _HandleRightTimerComplete;
                _UpdateView();
                _PlayUIAudio();
            }

            return true;
        }
        else if (actionId == "RIGHT" && value == 0f)
        {
            if (_rightTimer != null) {
                _rightTimer.complete -= _HandleRightTimerComplete;
            }

            _rightTimer = null;
            return true;
        }
        else if (actionId == "RIGHT" || actionId == "LEFT")
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The timers depend on this per-frame call; without it, holding a key would step only once.
    /// </summary>
    public override void Update() {
        base.Update();
        if (_rightTimer != null) {
            _rightTimer.Update();
        }

        if(_leftTimer != null) {
            _leftTimer.Update();
        }
    }

    /// <summary>
    /// Called when the row loses selection, so a key still held does not keep changing a row that
    /// is no longer selected.
    /// </summary>
    public override void Disable() {
        if (_rightTimer != null) {
            _rightTimer.complete -= _HandleRightTimerComplete;
        }
        _rightTimer = null;

        if (_leftTimer != null) {
            _leftTimer.complete -= _HandleLeftTimerComplete;
        }
        _leftTimer = null;
    }

    private void _PlayUIAudio()
    {
        new LocalRandomAudioEffect(new string[] { AudioName.MENU_SELECT_01, AudioName.MENU_SELECT_02, AudioName.MENU_SELECT_03, AudioName.MENU_SELECT_04 },
            1f, 0f, 0.95f, 1.05f, false, false, true).Start();
    }

    protected override void _UpdateView()
    {
        Vector2 currentSize = _fillTransform.sizeDelta;
        // Fill width is value * 190: 0.5 gives 95 and 1.0 gives 190.
        currentSize.x = (_sliderModel.value * 10f) * 19f;
        _fillTransform.sizeDelta = currentSize;
    }

    private void _HandleValueClicked()
    {
        Vector2 localPoint;
        // Converts the click from screen space into the Value rect's local space.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_valueTransform, _valueMouseHandler.pointerEventData.position, _valueMouseHandler.pointerEventData.pressEventCamera, out localPoint);

        localPoint.x -= _FILL_X_OFFSET;

        // Example: local x 125 becomes 95 after the offset, and 95 / 190 * 10 = 5 rounds to 0.5.
        // Clicks left of the offset give negative values that SetValue clamps to 0.
        _sliderModel.SetValue(Mathf.Round((localPoint.x / _SLIDER_WIDTH) * 10f) / 10f);
        _UpdateView();
        _PlayUIAudio();
    }

    private void _HandleNextClicked()
    {
        _sliderModel.SetValue(_sliderModel.value + 0.1f);
        _UpdateView();
        _PlayUIAudio();
    }

    private void _HandlePreviousClicked()
    {
        _sliderModel.SetValue(_sliderModel.value - 0.1f);
        _UpdateView();
        _PlayUIAudio();
    }
    /// <summary>
    /// Each completion steps once more and, unless the model reports clamping, arms a new timer.
    /// Holding from 0.3 goes to about 0.2, 0.1, 0, and the next step clamps, which ends the repeat.
    /// </summary>
    private void _HandleLeftTimerComplete(Timer timer) {
        _leftTimer.complete -= _HandleLeftTimerComplete;
        _leftTimer = null;

        if (_sliderModel.SetValue(_sliderModel.value - 0.1f)) {
            _UpdateView();
            _PlayUIAudio();
            _leftTimer = new Timer(_SLIDER_FILL_DELAY, false);
            _leftTimer.complete += _HandleLeftTimerComplete;
        }
    }

    private void _HandleRightTimerComplete(Timer timer) {
        _rightTimer.complete -= _HandleRightTimerComplete;
        _rightTimer = null;

        if (_sliderModel.SetValue(_sliderModel.value + 0.1f)) {
            _UpdateView();
            _PlayUIAudio();
            _rightTimer = new Timer(_SLIDER_FILL_DELAY, false);
            _rightTimer.complete += _HandleRightTimerComplete;
        }
    }
}
