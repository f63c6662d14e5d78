/*
 * Floats an orb upward at a steady speed while easing its x toward a brick's x. Once its pop-in
 * has finished, it wobbles in scale and shrinks away within 8 units of the current brick spawn
 * height. The injected game play controller supplies that height and raises spawnBrick, which
 * refreshes it. _active separates the pop-in, live and shrinking phases. Cleanup unsubscribes from
 * the controller and stops the tweens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HomingBalloonOrb : AbstractFlyingObject, IGamePlayControllerInjectable
{
    private const float _UPWARD_SPEED = 2.5f;
    private const float _LERP_FACTOR = 1;
    private const float _SPAWN_MARGIN = 8f;
    private const float _WOBBLE_SCALE_MULTIPLIER = 0.05f;

    public Brick brick;

    private AbstractGamePlayController _gamePlayController;
    private bool _active = false;
    private float _brickSpawnHeight;

    //--------------------------
    // PUBLIC METHODS
    //--------------------------
    public HomingBalloonOrb(GameObject startParent) : base(startParent)
    {
        // MaxValue keeps the removal check from firing until a controller provides a real height,
        // since MaxValue minus 8 is still far out of reach.
        _brickSpawnHeight = Single.MaxValue;
    }

    //--------------------------
    // PRIVATE METHODS
    //--------------------------
    protected override void _Init()
    {
        base._Init();
        // The trigger tag list is replaced with just currentBrick.
        _triggerTags = new List<string>{"currentBrick"};
        if(!_initialized)
        {
            // Grows from nearly zero to full size over 0.5 s. Only when this finishes does _active
            // turn on, so wobble and removal wait for the pop-in.
            localScale = new Vector3(0.0001f, 0.0001f);
            DoTweenUtil.AddTween(this, DOTween.To(()=> localScale, x=> localScale = x, new Vector3(1, 1, 1), 0.5f)
                .SetEase(Ease.OutElastic)
                .OnComplete(_HandleSpawnComplete));
        }
    }

    public override void Cleanup()
    {
        if(_gamePlayController != null)
        {
            _gamePlayController.spawnBrick -= _HandleBrickSpawned;
        }
        DoTweenUtil.CleanupTweens(this);
        base.Cleanup();
    }

    public override void Update()
    {
        base.Update();
        if (hasGameObject)
        {
            // brick must be set before Update runs with a game object; a null brick throws here.
            Vector3 currentBrickPos = brick.localPosition;
            Vector3 newPos = localPosition;
            newPos.y += Time.deltaTime * _UPWARD_SPEED;
            newPos.x = currentBrickPos.x;
            // The value from the previous line is only a target. The lerp moves x a fraction
            // deltaTime × 1 of the gap per frame: about 1/60 at 60 fps, so x trails the brick.
            newPos.x = Mathf.Lerp(localPosition.x, newPos.x, Time.deltaTime * _LERP_FACTOR);

            localPosition = newPos;

            if (_active) 
            {
                // Each sine plus 1 ranges 0 to 2, so the x and y scales swing between 1 and 1.1,
                // with x twice as fast as y.
                float xSinValue = Mathf.Sin(Time.time * 10) + 1;
                float ySinValue = Mathf.Sin(Time.time * 5) + 1;
                localScale = new Vector3(1+xSinValue*_WOBBLE_SCALE_MULTIPLIER, 1+ySinValue*_WOBBLE_SCALE_MULTIPLIER, 1);

                // With a spawn height of 30, removal starts once y reaches 22.
                if (newPos.y >= _brickSpawnHeight - _SPAWN_MARGIN) 
                {
                    _Remove();
                }
            }

        }
    }

    public void SetGamePlayController(AbstractGamePlayController gamePlayController)
    {
        _gamePlayController = gamePlayController;
        _gamePlayController.spawnBrick += _HandleBrickSpawned;
        // Reads the height now, so removal can trigger before the first spawnBrick event.
        _brickSpawnHeight = _gamePlayController.GetBrickSpawnHeight();
    }

    private void _Remove()
    {
        // The guard makes the shrink start once. Clearing _active also stops the wobble, so the
        // shrink tween alone drives the scale.
        if(_active)
        {
            _active = false;
            DoTweenUtil.AddTween(this, DOTween.To(() => localScale, x => localScale = x, new Vector3(0.001f, 0.001f, 0.001f), 0.5f)
                .SetEase(Ease.InBack)
                .OnComplete(_OnComplete));
        }
    }

    private void _HandleBrickSpawned(Brick brick)
    {
        // Re-reads on every spawn so the removal threshold follows the controller's current
        // height.
        _brickSpawnHeight = _gamePlayController.GetBrickSpawnHeight();
    }

    private void _HandleSpawnComplete()
    {
        _active = true;
    } 
}
