/*
 * Drives one player's bask phase after a puzzle round: the bricks of its tower are counted up one
 * at a time with a rising, wobbling number, then the outcome is shown. Enable takes the winners
 * and every player's tower values from BaskStateData and resets the count. _DoBaskEffect starts a
 * 1.5 second timer whose completion spawns the count text and turns counting on. UpdateController
 * advances the timers and gameplay rule and ticks the count. _DoBaskEnd shows the win, draw or
 * lose state, queues music and wizard effects, and starts a 4 second timer that ends the phase
 * through _OnBaskFinished.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class PuzzleGameBaskController : AbstractGameBaskController, IGameModelInjectable, IGameControllerInjectable, IGamePlayRuleInjectable {
    private const float _COUNT_MESSAGE_ROTATE_AMOUNT = 10f;
    private const float _COUNT_MESSAGE_ROTATE_TIME = 0.1f;
    private const float _BRICK_COUNT_INTERVAL = 0.15f;
    private const float _BRICK_COUNT_INTERVAL_OTHER_PLAYER = 0.8f;
    private const float _COUNT_MESSAGE_TARGET_Y = 6f;
    private const float _COUNT_MESSAGE_Y_OFFSET = 4f;
    private const float _COUNT_MESSAGE_MOVE_TIME = 0.1f;
    private const float _WIN_MESSAGE_OFFSET = 11f;
    private const float _BASK_EFFECT_START_DELAY = 1.5f;
    private const float _BASK_EFFECT_STOP_DELAY = 4f;
    private const float _LARGE_COUNT_FONT_SIZE = 50f;
    private const float _MIN_CAMERA_HEIGHT = 40f;
    private const float _MIN_WIDTH = 10f;

    /// <summary>
    /// Steepness of the exponential curve used for the count text's rise; with it, the curve
    /// reaches about 1.01 when the count equals MOST_BRICKS.
    /// </summary>
    private const float _EXP_MODIFIER = 0.7f;

    public PuzzleGameBaskController() : base(true, true) {}

    private Timer _startTimer;
    private Timer _endTimer;

    private List<TowerPart> _towerParts;
    private int _brickIndex;
    private int _score;
    private bool _counting;
    private float _time;

    private GameObject _countText;
    private TextMeshPro[] _countTextLabels;
    private GameModel _gameModel;
    private BaskStateData _baskStateData;

    private float _targetHeight;
    private float _countInterval;

    private AnimationEventHandler _winnerAnimationEventHandler;

    private float _highestScore;

    private DataModelFloat _widestTowerModel;
    private DataModelFloat _cameraOffsetModel;

    private string[] _winningControllerIds;
    private string _gameControllerId;

    private AbstractGamePlayRule _gamePlayRule;

    public override void Enable(string prevStateName, object data) {
        _countInterval = _BRICK_COUNT_INTERVAL;

        // data must be a BaskStateData; any other non-null object makes this cast throw.
        _baskStateData = (BaskStateData)data;
        _winningControllerIds = _baskStateData.winningControllerIds;

        // _highestScore is recomputed here from this round's tower values.
        _highestScore = 0;
        // _highestScore ends as the largest tower value, but never below 0, because it starts at
        // 0.
        foreach (float value in _baskStateData.towerValues) {
            _highestScore = Mathf.Max(_highestScore, value);
        }

        _counting = false;
        _brickIndex = 0;
        _score = 0;

        base.Enable(prevStateName, data);
    }

    public override void Disable(string nextStateName) {
        base.Disable(nextStateName);

        // Timers are detached and dropped so their completion handlers cannot run after the phase
        // ends, and tweens registered under this instance are cleared as well.
        if (_startTimer != null) {
            _startTimer.complete -= _HandleStartTimerComplete;
            _startTimer = null;
        }
        if (_endTimer != null) {
            _endTimer.complete -= _HandleStopTimerComplete;
            _endTimer = null;
        }

        if (_winnerAnimationEventHandler != null) {
            _winnerAnimationEventHandler.animationEvent -= _HandleWinnerAnimationEvent;
        }

        DoTweenUtil.CleanupTweens(this);
    }

    public override void UpdateController() {
        if (_startTimer != null) {
            _startTimer.Update();
        }
        if (_endTimer != null) {
            _endTimer.Update();
        }
        if (_gamePlayRule != null) {
            _gamePlayRule.Update();
        }

        base.UpdateController();

        // A tick happens each time more than _countInterval seconds have gathered; _time then
        // restarts at 0, so leftover time is dropped.
        if (_counting) {
            float cameraOffset = _cameraOffsetModel.value;
            _time += Time.deltaTime;

            if (_time > _countInterval) {
                // Counting continues while _brickIndex is below this player's BRICK_COUNT; once it
                // reaches that count, the next tick ends the bask.
                if (_brickIndex < _gameModel.GetDataModel<DataModelInt>(GameModel.BRICK_COUNT).value) {
                    TowerPart towerPart = null;
                    // The count can run past the tower's parts list; such ticks still raise the
                    // score but highlight no brick.
                    if (_brickIndex < _towerParts.Count) {
                        towerPart = _towerParts[_brickIndex];
                    }

                    if (towerPart != null && towerPart is Brick) {
                        Brick brick = (Brick)towerPart;
                        // Each counted brick switches to its brick-pack graphic, hides edge
                        // decorations the pack does not use, and flashes.
                        brick.UpdateGraphic(brick.resourceId + brick.brickPack);

                        List<EdgeDecorationModifier> modifiers = brick.GetModifiers<EdgeDecorationModifier>();
                        foreach (EdgeDecorationModifier modifier in modifiers) {
                            if (!modifier.usedForBrickPack) {
                                modifier.Hide();
                            }
                        }

                        brick.ApplyModifier(new FlashBrickModifier());
                    }

                    _score++;

                    // The text is tilted by 10 degrees and tweened back upright over 0.1 seconds,
                    // which gives a wobble on each tick.
                    _countText.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, _COUNT_MESSAGE_ROTATE_AMOUNT));

                    DoTweenUtil.AddTween(this, _countText.transform.DORotate(Vector3.zero, _COUNT_MESSAGE_ROTATE_TIME));

                    float mostBricks = _gameModel.GetDataModel<DataModelInt>(GameModel.MOST_BRICKS).value;
                    // The number rises along an exponential curve. Example with MOST_BRICKS 20: a
                    // score of 10 gives e^0.35 - 1, about 0.42, and 20 gives about 1.01, so the
                    // text climbs faster as the count nears the largest tower.
                    float countProgress = Mathf.Exp(_EXP_MODIFIER * _score / mostBricks) - 1;

                    DoTweenUtil.AddTween(this, _countText.transform.DOLocalMoveY(_targetHeight - cameraOffset + _COUNT_MESSAGE_Y_OFFSET + _GetCountNumberOffset(countProgress), _COUNT_MESSAGE_MOVE_TIME));

                    foreach (TextMeshPro textMeshPro in _countTextLabels) {
                        textMeshPro.text = _score + "";
                    }

                    // Only a winning instance whose controller is first in winningControllerIds
                    // plays the tick sound, so several winners do not sound it together. The last
                    // argument grows from 1.0 toward about 1.5 with progress.
                    if (_wizard.winner && _gameControllerId == _winningControllerIds[0]) {
                        LocalAudioEffect baskCountSFXEffect = new LocalAudioEffect("SFX_BRICK_COUNT", 1.0f, 0.0f, 1.0f + countProgress * 0.5f);
                        baskCountSFXEffect.Start();
                    }

                    // Reaching the highest tower value ends counting at once; a player with fewer
                    // bricks instead ends on the following tick through the BRICK_COUNT check.
                    if (_score == _highestScore) {
                        _DoBaskEnd();
                    }
                    else {
                        // When the score matches any player's tower value, the next tick waits 0.8
                        // seconds instead of 0.15. Example with tower values 12 and 20: the count
                        // holds at 12, and it ends on reaching 20.
                        bool sameCount = false;
                        foreach (float value in _baskStateData.towerValues) {
                            if (value == _score) {
                                sameCount = true;
                                break;
                            }
                        }
                        _countInterval = sameCount ? _BRICK_COUNT_INTERVAL_OTHER_PLAYER : _BRICK_COUNT_INTERVAL;
                    }

                    _brickIndex++;
                }
                else {
                    _DoBaskEnd();
                }

                _time = 0.0f;
            }       
        }
    }

    public void SetGamePlayRule(AbstractGamePlayRule gamePlayRule) {
        _gamePlayRule = gamePlayRule;
    }

    public void SetGameModel(GameModel gameModel) {
        _gameModel = gameModel;
        // The target height is copied once, when the model is set, so later changes to
        // TARGET_HEIGHT are not seen here.
        _targetHeight = _gameModel.GetDataModel<DataModelFloat>(GameModel.TARGET_HEIGHT).value;
        _widestTowerModel = gameModel.GetDataModel<DataModelFloat>(GameModel.WIDEST_TOWER);
        _cameraOffsetModel = gameModel.GetDataModel<DataModelFloat>(GameModel.CAMERA_OFFSET);
    }

    public void SetGameController(AbstractGameController gameController) {
        _gameControllerId = gameController.id;
    }

    /// <summary>
    /// Winners get the draw materials when more than one controller won, otherwise the winner
    /// materials, plus the larger font; everyone else gets the loser materials. A null material is
    /// skipped.
    /// </summary>
    private void _ShowCountMessageFinalState() {
        TextMeshPro textFront = WBTools.FindChildByName(_countText, "TextFront").GetComponent<TextMeshPro>();
        TextMeshPro textBack = WBTools.FindChildByName(_countText, "TextBack").GetComponent<TextMeshPro>();

        Material textFrontMat = null;
        Material textBackMat = null;

        if (_wizard.winner) {
            if (_baskStateData.winningControllerIds.Length > 1) {
                textFrontMat = (Material)Singleton<ResourceManager>.instance.GetRawByName("COUNT_MESSAGE_TEXT_DRAW_FRONT_MATERIAL");
                textBackMat = (Material)Singleton<ResourceManager>.instance.GetRawByName("COUNT_MESSAGE_TEXT_DRAW_BACK_MATERIAL");
            }
            else {
                textFrontMat = (Material)Singleton<ResourceManager>.instance.GetRawByName("COUNT_MESSAGE_TEXT_WINNER_FRONT_MATERIAL");
                textBackMat = (Material)Singleton<ResourceManager>.instance.GetRawByName("COUNT_MESSAGE_TEXT_WINNER_BACK_MATERIAL");
            }

            textFront.fontSize = _LARGE_COUNT_FONT_SIZE;
            textBack.fontSize = _LARGE_COUNT_FONT_SIZE;
        }
        else {
            textFrontMat = (Material)Singleton<ResourceManager>.instance.GetRawByName("COUNT_MESSAGE_TEXT_LOSER_FRONT_MATERIAL");
            textBackMat = (Material)Singleton<ResourceManager>.instance.GetRawByName("COUNT_MESSAGE_TEXT_LOSER_BACK_MATERIAL");
        }

        if (textFrontMat != null) {
            textFront.GetComponent<FontChanger>().UpdateFontMaterial(textFrontMat);
        }

        if (textBackMat != null) {
            textBack.GetComponent<FontChanger>().UpdateFontMaterial(textBackMat);
        }
    }

    private void _DoBaskEnd() {
        _counting = false;

        _ShowCountMessageFinalState();

        if (_wizard.winner) {
            GameObject winnerTextRoot;

            // A draw has no animation event to wait for, so the winner background is shown right
            // away; passing null skips the star particles, which need the inComplete event.
            if (_baskStateData.winningControllerIds.Length > 1) {
                winnerTextRoot = Singleton<ResourceManager>.instance.InstantiateByName("DRAW_TEXT", new Vector3(0.0f, _zoomableCamera.top - _WIN_MESSAGE_OFFSET), _gameWorldContainer);
                _HandleWinnerAnimationEvent(null);
            }
            else {
                winnerTextRoot = Singleton<ResourceManager>.instance.InstantiateByName("WINNER_TEXT", new Vector3(0.0f, _zoomableCamera.top - _WIN_MESSAGE_OFFSET), _gameWorldContainer);
                // For a single winner, the background and particles wait for the text animation's
                // events.
                _winnerAnimationEventHandler = winnerTextRoot.GetComponentInChildren<AnimationEventHandler>();
                _winnerAnimationEventHandler.animationEvent += _HandleWinnerAnimationEvent;
            }

            WBTools.SetLayerRecursively(winnerTextRoot, _foregroundLayer);


            // Play win music
            if (_gameControllerId == _winningControllerIds[0]) {
                // Restricted to the first winning id, so the music stop and plays are queued by a
                // single instance.
                _effectRunner.AddEffect(new MusicStopByTypeEffect("MUSIC"));
                _effectRunner.AddEffect(new MusicPlayEffect("STINGER_WIN", null));
                _effectRunner.AddEffect(new MusicPlayEffect("MUSIC_WIN", "MUSIC", 1.0f, true, 1.8818f, true));
            }

            // Wizard win reaction
            _effectRunner.AddEffect(new DelayEffect(0.2f)); // Give a few more ticks for the text to trigger
            _effectRunner.AddEffect(new WizardCastOtherAnimationEffect(true, 1.0f));
            _effectRunner.AddEffect(new WizardSpeechEffect(WizardSpeechEvent.EventType.CAST_OTHER, false));
            _effectRunner.AddEffect(new DelayEffect(0.3f));
            _effectRunner.AddEffect(new WizardCastOtherAnimationEffect(false, 1.0f));
        }
        else {
            _wizard.Disappear(false);
        }

        // Both branches end with the 4 second timer whose completion calls _OnBaskFinished.
        _endTimer = new Timer(_BASK_EFFECT_STOP_DELAY);
        _endTimer.complete += _HandleStopTimerComplete;
    }

    protected override void _DoBaskEffect() {
        _startTimer = new Timer(_BASK_EFFECT_START_DELAY);
        _startTimer.complete += _HandleStartTimerComplete;
    }

    /// <summary>
    /// Both camera bounds ease toward their targets at a rate of 1.5 times the frame time. The top
    /// aims for a height that fits the widest tower, treated as at least 10 wide, at the camera's
    /// aspect, minus the camera offset, but never less than 40. Example: width 90, aspect 1.5 and
    /// offset 0 give 60; width 30 gives 20, so 40 is used.
    /// </summary>
    protected override void _UpdateCamera() {
        float cameraOffset = _cameraOffsetModel.value;

        float newBottom = Mathf.Lerp(_zoomableCamera.bottom, -_floorFactory.height - cameraOffset, Time.deltaTime * 1.5f);
        float newTop = Mathf.Lerp(
            _zoomableCamera.top,
            newBottom + Mathf.Max(Mathf.Abs(Mathf.Max(_MIN_WIDTH, _widestTowerModel.value) / _zoomableCamera.camera.aspect) - cameraOffset, _MIN_CAMERA_HEIGHT),
            Time.deltaTime * 1.5f
        );
        _zoomableCamera.SetVerticalBounds(newTop, newBottom);
    }

    private float _GetCountNumberOffset(float progress) {
        // maxOffset is the distance from the count text's base height up to 6 units below the
        // camera top. Example: top 50, target height 20 and offset 0 give 44 - 24 = 20, so
        // progress 0.42 lifts the text about 8.4.
        float maxOffset = (_zoomableCamera.top - _COUNT_MESSAGE_TARGET_Y) - (_targetHeight - _cameraOffsetModel.value + _COUNT_MESSAGE_Y_OFFSET);
        return progress * maxOffset;
    }

    private void _HandleWinnerAnimationEvent(string eventName) {
        // Show win background
        _ShowWinnerBackground();

        // Show bonus particles
        if (eventName == "inComplete") {
            // The stars appear only for the inComplete event, at the count text's position.
            GameObject winParticles = Singleton<ResourceManager>.instance.InstantiateByName("WINNER_STARS_PARTICLE", _countText.transform.localPosition, _gameWorldContainer);
            WBTools.SetLayerRecursively(winParticles, _gameWorldContainer.layer);
        }
    }

    private void _HandleStopTimerComplete(Timer timer) {
        _endTimer.complete -= _HandleStopTimerComplete;

        _OnBaskFinished();
    }

    private void _HandleStartTimerComplete(Timer timer) {
        _startTimer.complete -= _HandleStartTimerComplete;

        // The tower parts are captured at this moment, when counting begins.
        _towerParts = _tower.towerParts;
        _brickIndex = 0;
        _counting = true;
        _time = 0.0f;

        float cameraOffset = _cameraOffsetModel.value;

        float offsetY = 0;
        // _score is 0 here, so this tests whether _highestScore is 0. In that case no tick can
        // match it, so the text is placed at the full-progress height (e^0.7 - 1) and shown in its
        // final state from the start.
        if (_score == 0 && _score == _highestScore) {
            offsetY = _GetCountNumberOffset(Mathf.Exp(_EXP_MODIFIER) - 1);
        }
        _countText = Singleton<ResourceManager>.instance.InstantiateByName("PUZZLE_COUNT_TEXT", new Vector3(0.0f, _targetHeight - cameraOffset + _COUNT_MESSAGE_Y_OFFSET + offsetY), _gameWorldContainer);
        _countTextLabels = _countText.GetComponentsInChildren<TextMeshPro>();

        foreach (TextMeshPro textMeshPro in _countTextLabels) {
            textMeshPro.text = "0";
        }

        if (_score == 0 && _score == _highestScore) {
            _ShowCountMessageFinalState();
        }

        WBTools.SetLayerRecursively(_countText, _foregroundLayer);
    }
}
