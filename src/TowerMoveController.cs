/*
 * Raises a camera offset by a fixed step each time the dropped-brick count changes, animating it
 * with DOTween while a rumble sound plays. SetGameData subscribes to the count, and Cleanup
 * detaches the subscription and stops the sound and tween. Each counted change restarts the tween
 * from the current offset toward the accumulated target. Changes are ignored while the
 * zapped-brick count is positive.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class TowerMoveController : IGameDataModel
{
    private const float _MOVE_UP_AMOUNT = 0.5f;
    private const float _MOVE_TIME = 0.4f;

    private DataModelInt _bricksDropped;
    
    private DataModelInt _bricksZappedModel;
    private DataModelFloat _cameraOffsetModel;
    /// <summary>
    /// Accumulated target: after three counted changes it is 1.5, even if earlier tweens were cut
    /// short.
    /// </summary>
    private float _targetOffset;
    private float _timeLeft;
    private Tweener _tweener;

    private AudioEffect _rumbleAudio;
    
    public TowerMoveController(DataModelFloat cameraOffsetModel, DataModelInt bricksZappedModel)
    {
        _cameraOffsetModel = cameraOffsetModel;
        _bricksZappedModel = bricksZappedModel;

        _targetOffset = 0;
    }

    /// <summary>
    /// Works before SetGameData, since each part checks for null.
    /// </summary>
    public void Cleanup()
    {
        if (_bricksDropped != null)
        {
            _bricksDropped.valueChanged -= _HandleBricksDroppedChanged;
        }

        _CleanupAudio();
        _CleanupTweener();
    }

    private void _CleanupAudio()
    {
        if(_rumbleAudio != null)
        {
            _rumbleAudio.Stop();
            _rumbleAudio.Cleanup();
            _rumbleAudio = null;
        }
    }

    private void _CleanupTweener()
    {
        if(_tweener != null && _tweener.IsActive())
        {
            _tweener.Kill();
        }
        _tweener = null;
    }

    public void SetGameData(GameData gameData)
    {
        _bricksDropped = gameData.bricksDropped;
        _bricksDropped.valueChanged += _HandleBricksDroppedChanged;  
    }

    /// <summary>
    /// Any running tween and sound are stopped first, so rapid changes never overlap; the new tween
    /// starts from the offset's current value and runs for 0.4 seconds.
    /// </summary>
    private void _Move()
    {
        _CleanupAudio();
        _CleanupTweener();

        _rumbleAudio = new LocalAudioEffect("SFX_RUMBLE", 1, 0f, 1f, true, false, true);
        _rumbleAudio.Start();

        _tweener = DOTween.To(() => 
        {
            return _cameraOffsetModel.value;
        }, x => 
        {
            _cameraOffsetModel.value = x;
        }, _targetOffset, _MOVE_TIME).OnComplete(_HandleMoveCompleted);
    }

    private void _HandleBricksDroppedChanged(int newValue, int oldValue)
    {
        if(_bricksZappedModel.value > 0)
        {
            return;
        }
        
        _targetOffset += _MOVE_UP_AMOUNT;
        _Move();
    }

    private void _HandleMoveCompleted()
    {
        _CleanupAudio();
        _CleanupTweener();
    }
}
