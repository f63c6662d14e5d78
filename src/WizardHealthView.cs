/*
 * Draws one heart per point of the health model's starting value, in rows of three, and marks each
 * heart filled or empty by scaling its Filled and Empty children. Hearts that become filled pop
 * in, staggered on the first redraw. When invincibility ends with health at most 1, a copy of the
 * first heart blinks with sound every 1.5 seconds, driven by a Timer that Update advances, until
 * health rises above 1. Health changes redraw at once only with instantUpdate; otherwise a caller
 * must use UpdateView.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class WizardHealthView : AbstractDataModelView<int>, IUserInjectable {
    /// <summary>
    /// Spacing between hearts, used both along a row and between rows.
    /// </summary>
    private const float _HEART_SPACING = 1.3f;
    private const float _HEART_START_Y = -0.3f;
    /// <summary>
    /// Odd positions in a row are lowered by this amount, giving a zigzag.
    /// </summary>
    private const float _HEART_ODD_Y_OFFSET = -0.5f;
    private const int _NUM_HEARTS_IN_ROW = 3;
    private const float _HEART_BLINK_TIME = 0.7f;
    private const float _HEART_BLINK_INTERVAL = 1.5f;

    private List<GameObject> _hearts;
    /// <summary>
    /// A Filled-only copy at the first heart's position, used for the blink effect.
    /// </summary>
    private GameObject _heart1Copy;
    private SpriteRenderer _heart1CopyRenderer;
    private List<Tweener> _heartTweens;
    private List<Sequence> _heartSequences;
    /// <summary>
    /// True only for the first redraw, which staggers the pop-in.
    /// </summary>
    private bool _firstViewUpdate;
    /// <summary>
    /// Records whether each heart was filled at the last redraw, so only newly filled hearts
    /// animate.
    /// </summary>
    private Dictionary<GameObject, bool> _activeHearts;
    /// <summary>
    /// The heart count, fixed from the model's value at construction.
    /// </summary>
    private int _maxHealth;
    private Timer _blinkTimer;
    private DataModelBool _invincibleModel;
    private bool _instantUpdate;
    IUser _user;
    /// <summary>
    /// Blinks since invincibility last changed. Only the first three also play controller audio.
    /// </summary>
    private int _numBlinks;

    public WizardHealthView(DataModelInt model, GameObject skin, DataModelBool invincibleModel, bool instantUpdate = false) : base(model, skin) {
        _maxHealth = model.value;
        _hearts = new List<GameObject>();
        _activeHearts = new Dictionary<GameObject, bool>();
        // With 5 health, index 0 places 3 hearts at y -0.3 and index 3 places 2 hearts at y -1.6.
        for (int index = 0; index < _maxHealth; index += _NUM_HEARTS_IN_ROW) {
            _PlaceHeartsPerRow(skin, Math.Min(_NUM_HEARTS_IN_ROW, _maxHealth - index), _HEART_START_Y - Mathf.Floor(index / _NUM_HEARTS_IN_ROW) * _HEART_SPACING);
        }
        if (_maxHealth > 0) {
            // The copy needs at least one heart to take its position from.
            GameObject heartCopy = Singleton<ResourceManager>.instance.InstantiateByName("WIZARD_HUD_HEART", _hearts[0].transform.localPosition, _skin);
            WBTools.SetLayerRecursively(heartCopy, _skin.layer);
            _heart1Copy = WBTools.FindChildByName(heartCopy, "Filled");
            UnityEngine.Object.Destroy(WBTools.FindChildByName(heartCopy, "Empty"));
            _heart1CopyRenderer = _heart1Copy.GetComponent<SpriteRenderer>();
            // Invisible until a blink makes it white.
            _heart1CopyRenderer.color = Color.clear;
        }
        _invincibleModel = invincibleModel;
        if (_invincibleModel != null) {
            _invincibleModel.valueChanged += _HandleInvincibleStateChanged;
        }
        _instantUpdate = instantUpdate;

        // Defaults to the last heart, which requires a starting health above zero.
        lastUpdatedHeart = _hearts[_hearts.Count - 1];
        _dataModel.valueChanged += _HandleValueChanged;
        _firstViewUpdate = true;
        _UpdateView();
    }

    public GameObject lastUpdatedHeart {
        get; private set;
    }

    /// <summary>
    /// A typed view of the base _model.
    /// </summary>
    private DataModelInt _dataModel {
        get { return (DataModelInt)_model; }
    }

    public override void Cleanup() {
        if (_dataModel != null) {
            _dataModel.valueChanged -= _HandleValueChanged;
        }
        if (_invincibleModel != null) {
            _invincibleModel.valueChanged -= _HandleInvincibleStateChanged;
        }

        if (_blinkTimer != null) {
            _blinkTimer.complete -= _HandleBlinkComplete;
        }
    }

    private void _CleanupTweens() {
        if (_heartSequences != null) {
            foreach (Sequence sequence in _heartSequences) {
                if (sequence != null && sequence.IsActive()) {
                    sequence.Kill();
                }
            }
            _heartSequences = null;
        }
        if (_heartTweens != null) {
            foreach (Tweener tweener in _heartTweens) {
                if (tweener != null && tweener.IsActive()) {
                    tweener.Kill();
                }
            }
            _heartTweens = null;
        }
    }

    public override void Update() {
        if (_blinkTimer != null) {
            _blinkTimer.Update();
        }
    }

    public void UpdateView() {
        _UpdateView();
    }

    public override void Show(bool instant = false) {
        _skin.SetActive(true);
    }

    public override void Hide(bool instant = false) {
        _skin.SetActive(false);
    }

    public void SetUser(IUser user) {
        _user = user;
    }

    protected override void _UpdateView() {
        float health = _dataModel.value;
        // Kills the tweens from the previous redraw before starting new ones.
        _CleanupTweens();
        _heartSequences = new List<Sequence>();
        _heartTweens = new List<Tweener>();
        for (int index = 0; index < _hearts.Count; ++index) {
            GameObject heartObj = _hearts[index];
            GameObject filled = WBTools.FindChildByName(heartObj, "Filled");
            GameObject empty = WBTools.FindChildByName(heartObj, "Empty");
            // Heart i is filled when health is at least i + 1, so health 2 fills hearts 0 and 1.
            if (health >= index + 1) // Heart is filled
            {
                bool wasFilled = _activeHearts[heartObj];
                _activeHearts[heartObj] = true;
                // The first redraw staggers hearts by 0.3 s each, so heart 2 waits 0.6 s plus the
                // blink time.
                float delay = (_firstViewUpdate ? index * 0.3f : 0);
                if (!wasFilled) {
                    filled.transform.localScale = new Vector3(0, 0, 1);
                    Sequence sequence = DOTween.Sequence();
                    // A newly filled heart grows from 0 to 1.6 in 0.2 s, then settles to 1 with an
                    // elastic ease over 0.75 s.
                    sequence.Append(filled.transform.DOScale(1.6f, 0.2f).SetEase(Ease.OutQuad).SetDelay(delay + _HEART_BLINK_TIME));
                    sequence.Append(filled.transform.DOScale(1.0f, 0.75f).SetEase(Ease.OutElastic));
                    _heartSequences.Add(sequence);
                    empty.transform.localScale = Vector3.zero;
                } else {
                    filled.transform.localScale = Vector3.one;
                    empty.transform.localScale = Vector3.zero;
                }
            }
            else // Heart is empty
            {
                _activeHearts[heartObj] = false;
                filled.transform.localScale = Vector3.zero;
                empty.transform.localScale = Vector3.one;
            }
        }
        _firstViewUpdate = false;
    }

    private void _PlaceHeartsPerRow(GameObject skin, int numHeartsThisRow, float yPos) {
        // Centres the row: three hearts start at -1.3, which gives x positions of -1.3, 0 and 1.3.
        float startX = (numHeartsThisRow - 1) * -0.5f * _HEART_SPACING;
        for (int index = 0; index < numHeartsThisRow; ++index) {
            float newY = yPos;
            if (index % 2 != 0) {
                newY += _HEART_ODD_Y_OFFSET;
            }
            GameObject newHeart = Singleton<ResourceManager>.instance.InstantiateByName("WIZARD_HUD_HEART", new Vector3((index % _NUM_HEARTS_IN_ROW) * _HEART_SPACING + startX, newY), _skin);
            WBTools.SetLayerRecursively(newHeart, _skin.layer);
            _activeHearts[newHeart] = false;
            _hearts.Add(newHeart);
        }
    }

    private void _Blink() {
        new LocalAudioEffect("SFX_HEART_BLINK", 1, 0).Start();
        // Controller sound strength falls through 1, 2/3 and 1/3 over the first three blinks, then
        // stops.
        if (_numBlinks < 3) {
            PS4ControllerAudioEffect effect = new PS4ControllerAudioEffect("SFX_HEART_BLINK", (3 - _numBlinks) / 3f);
            effect.SetUser(_user);
            effect.Start();
        }
        _heart1Copy.transform.localScale = Vector3.one;
        _heart1CopyRenderer.color = Color.white;
        // The copy doubles in size while fading out over the blink time.
        _heart1Copy.transform.DOScale(2, _HEART_BLINK_TIME);
        _heart1CopyRenderer.DOFade(0, _HEART_BLINK_TIME);
        // When this timer completes it calls _Blink, which starts another timer, so blinking
        // repeats until _blinkTimer is cleared.
        _blinkTimer = new Timer(_HEART_BLINK_INTERVAL, false);
        _blinkTimer.complete += _HandleBlinkComplete;
        _numBlinks++;
    }

    private void _HandleValueChanged(int newValue, int prevValue) {
        // Records which heart the change affected; for a drop from 3, that is the heart at index
        // 2.
        int heartIndex = newValue < prevValue ? prevValue - 1 : prevValue;
        if (heartIndex >= 0 && heartIndex < _hearts.Count) {
            lastUpdatedHeart = _hearts[heartIndex];
        }
        // Health above 1 ends the blink loop by unhooking and dropping the timer.
        if (newValue > 1) {
            if (_blinkTimer != null) {
                _blinkTimer.complete -= _HandleBlinkComplete;
                _blinkTimer = null;
            }
            _hearts[0].SetActive(true);
        }
        if (_instantUpdate) {
            _UpdateView();
        }
    }

    private void _HandleBlinkComplete(Timer obj) {
        _Blink();
    }

    private void _HandleInvincibleStateChanged(bool newValue, bool prevValue) {
        _numBlinks = 0;
        // Blinking starts when invincibility turns off at health 1 or less, unless a blink timer
        // is already running.
        if (!newValue && _dataModel.value <= 1) {
            if (_blinkTimer == null) {
                _Blink();
            }
        }
    }
}
