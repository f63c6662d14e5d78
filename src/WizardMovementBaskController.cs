/*
 * Moves the wizard during the bask state. On Enable, a wizard marked as winner tweens vertically
 * to a height taken from the height and camera offset models, then waits for the animation
 * controller's spellCastEnd. That event starts a loop: each move flips side, follows a curved path
 * to x = ±6, and on completion flips the wizard through the owning movement controller, plays a
 * random cheer, self cast or laugh, and queues the next move after 0.7 s. Disable and each new
 * move kill the running tween without completing it.
 */
using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Handles wizard movement in the bask state.
/// </summary>
public class WizardMovementBaskController : AbstractStateController
{
    private const float _HEIGHT_OFFSET = 4f;
    /// <summary>
    /// Enable subtracts this from the height model, with _WIZARD_MIN_HEIGHT as the floor.
    /// </summary>
    private const float _WIZARD_HOVER_HEIGHT_OFFSET_BASK = 8f;
    private const float _WIZARD_MIN_HEIGHT = 5;

    private GameObject _gameObject;
    private DataModelFloat _heightModel;
    private DataModelFloat _cameraOffsetModel;
    private float _time;
    private float _cheerTime;
    private WizardAnimationController _animationController;
    /// <summary>
    /// Negated at the start of every move, so the first move from 1 heads to x = -6, while single
    /// player, starting at -1, heads to x = 6.
    /// </summary>
    private int _side;
    /// <summary>
    /// Set by SetWizardWon and read on Enable; only a winner moves in bask.
    /// </summary>
    private bool _winner;
    private bool _allowWizardMoveDownInBask;
    private bool _singlePlayer;

    private Tweener _wizardMoveTween;

    public WizardMovementBaskController(GameObject wizardObject, DataModelFloat heightModel, DataModelFloat cameraOffsetModel, WizardAnimationController animationController, bool allowWizardMoveDownInBask = true, bool singleplayer = false)
    {
        _allowWizardMoveDownInBask = allowWizardMoveDownInBask;

        _gameObject = wizardObject;
        _heightModel = heightModel;
        _cameraOffsetModel = cameraOffsetModel;
        _animationController = animationController;
        _singlePlayer = singleplayer;
    }

    private float _transition
    {
        get;
        set;
    }

    public override void Enable(string prevStateName, object data)
    {
        _side = 1;

        if (_singlePlayer)
        {
            _side = -1;
        }

        base.Enable(prevStateName, data);

        // A non-winner stays where it is and never subscribes to spellCastEnd, so no move loop
        // starts.
        if (_winner == true)
        {
            float cameraOffset = 0;
            if (_cameraOffsetModel != null)
            {
                cameraOffset = _cameraOffsetModel.value;
            }

            _animationController.spellCastEnd += _HandleSpellCastEnd;

            // Example: height 20 and camera offset 2 give max(5, 20 - 8 - 2) = 10; height 10 with
            // no offset gives 2, raised to 5.
            float heightTarget = Mathf.Max(_WIZARD_MIN_HEIGHT, _heightModel.value - _WIZARD_HOVER_HEIGHT_OFFSET_BASK - cameraOffset);
            if (_allowWizardMoveDownInBask == false)
            {
                // Keeps the wizard above the height model instead: height 20 and offset 2 give
                // max(5, 20 + 4 - 2) = 22.
                heightTarget = Mathf.Max(_WIZARD_MIN_HEIGHT, _heightModel.value + _HEIGHT_OFFSET - cameraOffset);
            }

            Vector3 target = _gameObject.transform.localPosition;
            target.y = heightTarget;

            // Kills any tween left from an earlier enable so two tweens don't drive the same
            // transform.
            _CleanupMoveTween();

            _wizardMoveTween = _gameObject.transform.DOLocalMove(target, 1f)
                                                    .SetEase(Ease.InOutQuad);
        }
    }

    public override void Disable(string nextStateName)
    {
        // Removing the spellCastEnd handler has no effect if Enable never added it.
        if (_animationController != null)
        {
            _animationController.spellCastEnd -= _HandleSpellCastEnd;
        }

        _CleanupMoveTween();

        base.Disable(nextStateName);
    }

    private void _CleanupMoveTween()
    {
        if (_wizardMoveTween != null && _wizardMoveTween.IsActive())
        {
            // Kill(false) stops without completing, so OnComplete never fires and
            // _HandleMoveComplete schedules no further move.
            _wizardMoveTween.Kill(false);
        }

        _wizardMoveTween = null;
    }

    public void SetWizardWon()
    {
        _winner = true;
    }

    public override void UpdateController()
    {

    }

    private void _MoveToNewPosition(float delay = 0f)
    {
        _side *= -1;

        float cameraOffset = 0;
        if (_cameraOffsetModel != null)
        {
            cameraOffset = _cameraOffsetModel.value;
        }

        Vector3 startLocation = _gameObject.transform.localPosition;

        // The new height is the current y plus a random integer from -5 to 4, capped at h - c and
        // then raised to at least max(0, h - c - 12.5). Example: h 20, c 0, y 10, offset 3 gives
        // max(7.5, min(13, 20)) = 13.
        float heightTarget = UnityEngine.Mathf.Max(UnityEngine.Mathf.Max(0, _heightModel.value - cameraOffset - 12.5f)
                                            , UnityEngine.Mathf.Min(startLocation.y + UnityEngine.Random.Range(-5, 5), _heightModel.value - cameraOffset));
        Vector3 endPoint = new Vector3(6 * _side, heightTarget);
        Vector3 dir = (endPoint - startLocation).normalized;

        // Turns the direction a quarter turn so its y is never positive: moving right uses (y,
        // -x), moving left (-y, x). Both (1, 0) and (-1, 0) become (0, -1), so the arc bows below
        // the straight line.
        if (dir.x > 0)
        {
            dir = new Vector3(dir.y, -dir.x);
        }
        else
        {
            dir = new Vector3(-dir.y, dir.x);
        }

        // The control point sits 5 units from the midpoint along that perpendicular; start,
        // control and end points are passed to BezierUtil.GetBezier with 20.
        Vector3 controlPoint = startLocation + (endPoint - startLocation) / 2 + dir * 5;

        Vector3[] path = new Vector3[] { startLocation, controlPoint, endPoint };

        Vector3[] points = BezierUtil.GetBezier(path, 20);

        _CleanupMoveTween();

        // Duration is random between 1 and 1.4 seconds; on completion _HandleMoveComplete
        // continues the loop.
        _wizardMoveTween = _gameObject.transform.DOLocalPath(points, UnityEngine.Random.Range(1f, 1.4f), PathType.CatmullRom, PathMode.Full3D, 10)
                                                .SetDelay(delay)
                                                .SetEase(Ease.InOutQuad)
                                                .OnComplete(_HandleMoveComplete);
    }

    /// <summary>
    /// Flips the wizard through the owning state flow controller, which is cast to
    /// AbstractWizardMovementController, so this controller must be registered with one.
    /// </summary>
    private void _HandleMoveComplete()
    {
        ((AbstractWizardMovementController)_stateFlowController).Flip();

        float rand = UnityEngine.Random.Range(0f, 1f);
        // Each reaction gets about a third of the range: above 2/3 cheer, above 1/3 self cast,
        // otherwise laugh.
        if (rand > 2f / 3f)
        {
            _animationController.Cheer();
        }
        else if (rand > 1f / 3f)
        {
            _animationController.CastSelf();
        }
        else
        {
            _animationController.Laugh(true);
        }

        // The next move starts after a 0.7 s delay, keeping the loop running until the tween is
        // killed.
        _MoveToNewPosition(0.7f);
    }

    private void _HandleSpellCastEnd()
    {
        // Unsubscribes first so a later spell cast doesn't start a second move loop.
        _animationController.spellCastEnd -= _HandleSpellCastEnd;
        _MoveToNewPosition();
    }
}
