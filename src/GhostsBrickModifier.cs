/*
 * Lifts a brick with ghosts that fly in, grab it and float it upward, then drop it. Apply uses the
 * brick's edge-decoration container only for its child transforms, which become anchor points, and
 * asks the game controller for up to three ghosts at random spots around the brick. Each ghost
 * joins `_ghosts` when its init event fires and is paired with an unclaimed anchor. FixedUpdate
 * steers the ghosts onto their anchors over `_delay` seconds, then starts floating: an elastic
 * rotation, upward and sideways force, and looping bite sounds. Several triggers drop the brick:
 * the four-second limit, touching the tower's last brick or a "currentBrick" object, a failed
 * AddForce, or leaving the "GAME" state. The ghosts then drift off and fade, and the modifier
 * removes itself once every fade has finished.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GhostsBrickModifier : AbstractBrickModifier, ITowerInjectable, IForegroundLayerInjectable, IGameControllerInjectable
{
    private const float _ROTATION_RANGE_MIN = 3f;
    private const float _ROTATION_RANGE_MAX = 12f;
    private const float _ROTATION_TIME = 1f;
    private const float _FADE_OUT_MAX_DISTANCE = 2.5f;
    private const float _MIN_START_DISTANCE = 7f;
    private const float _MAX_START_DISTANCE = 12f;
    private const float _HORIZONTAL_FORCE = 2f;
    /// <summary>
    /// Seconds, counted by `_time` from Apply, after which the ghosts let go even if nothing was
    /// hit.
    /// </summary>
    private const float _DROP_DELAY = 4f;
    /// <summary>
    /// Caps the ghost count even when the container has more anchor children than this.
    /// </summary>
    private const int _MAX_SKULLS = 3;

    private Tower _tower;
    /// <summary>
    /// Seconds the ghosts spend converging on their anchors before floating starts; the constructor
    /// overwrites this default.
    /// </summary>
    private float _delay = 1f;
    private List<DG.Tweening.Tweener> _tweeners;
    private List<Ghost> _ghosts;
    /// <summary>
    /// Pairs each initialized ghost with the anchor it follows; filled together with `_ghosts`, so
    /// every listed ghost has an entry.
    /// </summary>
    private Dictionary<WorldObject, Transform> _ghostOffsets;
    /// <summary>
    /// Anchors not yet claimed by a ghost; each claim removes one.
    /// </summary>
    private List<Transform> _offsets;
    private float _verticalForce;
    private float _horizontalForce;
    private float _toAngle;
    private int _rotateDirection;
    private int _foregroundLayer;
    private AbstractGameController _gameController;
    private bool _floating;
    /// <summary>
    /// Set once in `_RemoveGhosts`; it stops the brick forces and the ghost steering for good.
    /// </summary>
    private bool _falling;
    private float _time;
    private int _skullsOutComplete;
    /// <summary>
    /// Keeps the fly-out and fade from being started a second time when several drop triggers fire.
    /// </summary>
    private bool _skullsMovingOut;
    private AudioEffect _attackAudioEffect;
    private AudioEffect _grabAudioEffect;

    public GhostsBrickModifier(float delay) : base(null)
    {
        _delay = delay;
        _tweeners = new List<DG.Tweening.Tweener>();
        _ghosts = new List<Ghost>();
    }

    public override void Cleanup()
    {
        if (_ghosts != null) {
            foreach (Ghost ghost in _ghosts) {
                if (ghost != null) {
                    // Unsubscribing init stops a ghost that finishes loading after cleanup from
                    // being added to the list.
                    ghost.init -= _HandleGhostInitialized;
                    ghost.Cleanup();
                }
            }
        }
        if (_attackAudioEffect != null) {
            _attackAudioEffect.Cleanup();
        }
        if (_grabAudioEffect != null) {
            _grabAudioEffect.finish -= _HandleGrabAudioFinished;
            _grabAudioEffect.Cleanup();
        }
        if (_brick != null) {
            _brick.collisionEnter -= _HandleBrickCollision;
        }
        if (_gameController != null)
        {
            _gameController.stateChange -= _HandleStateChanged;
        }
        // Killing the tweens also kills the fade-outs, so `_HandleSkullOutComplete` cannot fire on
        // a cleaned-up modifier.
        _CleanupTweeners();
        base.Cleanup();
    }

    private void _CleanupTweeners ()
    {
        foreach (var tweener in _tweeners) {
            if (tweener.IsActive()) {
                tweener.Kill();
            }
        }
        _tweeners.Clear();
    }

    public override void Apply()
    {
        _time = 0f;
        _ghostOffsets = new Dictionary<WorldObject, Transform>();
        // Without this container no ghosts spawn and no attack sound plays, but Apply still
        // completes.
        if (Singleton<ResourceManager>.instance.ResourceExists (_brick.resourceId + "_EDGE_DECORATION_CONTAINER")) {
			GameObject skullByBrickSizeCategory = Singleton<ResourceManager>.instance.InstantiateByName (_brick.resourceId + "_EDGE_DECORATION_CONTAINER", Vector3.zero);
            _brick.AddGraphic(skullByBrickSizeCategory);
            skullByBrickSizeCategory.transform.localPosition = Vector3.zero;
            skullByBrickSizeCategory.transform.localScale = Vector3.one;
            skullByBrickSizeCategory.transform.localRotation = Quaternion.identity;

            var numOffsets = skullByBrickSizeCategory.transform.childCount;
            var numGhosts = Mathf.Min(_MAX_SKULLS, numOffsets);

            _offsets = new List<Transform>();
            for (int i = 0; i < numOffsets; i++)
            {
                var offset = skullByBrickSizeCategory.transform.GetChild(i);

                _offsets.Add(offset);
            }

            // The container's sprites are destroyed because only its child transforms are used, as
            // anchor positions that move with the brick.
            var sprites = WBTools.GetComponentsRecursively<SpriteRenderer> (skullByBrickSizeCategory);
            foreach (var spr in sprites) {
                Object.Destroy(spr);
            }
            var skullResources = new[] 
            {
                ResourceName.GHOST_1,
                ResourceName.GHOST_2,
            };

            for (int i = 0; i < numGhosts; i++)
            {
                // The spawn point lies on a circle around the brick; for example, angle π/2 and
                // distance 10 give the offset (0, 10), straight above.
                var spawnAngle = Random.Range(0, 2f * Mathf.PI);
                var spawnDist = Random.Range(_MIN_START_DISTANCE, _MAX_START_DISTANCE);
                var yOffset = Mathf.Sin(spawnAngle) * spawnDist;
                var xOffset = Mathf.Cos(spawnAngle) * spawnDist;
                var ghost = new Ghost();
                ghost.init += _HandleGhostInitialized;

				// Ghosts arrive asynchronously through the init event, so `_ghosts` can be shorter
				// than numGhosts for a while.
				_gameController.RequestWorldObject(ghost, skullResources[Random.Range(0, skullResources.Length)], _brick.globalPosition + new Vector3(xOffset, yOffset), _foregroundLayer, Vector3.zero, -2);
            }
            _PlayAttackAudio();
        }
        _OnComplete();
    }

    public override void FixedUpdate()
    {
        _time += Time.fixedDeltaTime;

        if (!_falling) {
            // The force is reapplied on every physics step while not falling; a failed AddForce is
            // treated as a reason to drop the brick.
            var success = _brick.AddForce (new Vector2(_horizontalForce, _verticalForce), ForceMode2D.Force);

            if (!success) {
                _RemoveGhosts();
            }
        }

        if (!_falling) {
            //Float ghosts up with brick and rotate graphics
            for (var i = 0; i < _ghosts.Count; i++)
            {
                var ghost = _ghosts[i];
                var offset = _ghostOffsets[ghost];
                Vector3 targetPos = offset.position;
                Vector3 newPos = Vector3.zero;
                Vector3 delta = targetPos - ghost.globalPosition;
                var direction = 1;
                // While converging, the ghost's speed is chosen so that it lands on its anchor as
                // `_delay` runs out.
                if (_time < _delay)
                {
                    // Example: `_delay` 1 and `_time` 0.25 leave 0.75 s; with 3 units still to go
                    // the speed is 3 / 0.75 = 4 units/s. The second Min term caps a step at the
                    // full remaining gap.
                    var ratio = _time / _delay;
                    var timeRemaining = (1f-ratio) * _delay;
                    var magnitude = Mathf.Min( delta.magnitude / timeRemaining, delta.magnitude / Time.deltaTime);
                    newPos = delta.normalized * magnitude * Time.deltaTime;

                    // The ghost faces the way it is moving.
                    direction = newPos.x > 0 ? 1 : -1;
                }
                else
                {
                    // After the delay the ghost snaps onto its anchor every step so it rides with
                    // the brick, and it faces the way the brick drifts.
                    newPos = delta;
                    direction = _horizontalForce > 0f ? 1 : -1;
                }
                Vector3 myPos = ghost.globalPosition;
                myPos += newPos;
                ghost.globalPosition = myPos;

                ghost.direction = direction;

                // Sways each ghost ±20° around z; adding the index i puts the ghosts out of step
                // with each other.
                ghost.rotation = Quaternion.Euler(new Vector3(0f,0f, Mathf.Sin((_time + i) * 4f) * 20f));
            }
        }

        //Add upwards force to brick and start tweeners for floating up and fading out once delay is completed
        if (_time >= _delay && !_floating && !_falling)
        {
            _StartFloating();
        }

        // Forced drop after four seconds, whatever else is happening.
        if (_time >= _DROP_DELAY && !_falling) {
            _RemoveGhosts();
        }
    }


    public void RemoveGhosts ()
    {
        _RemoveGhosts ();
    }

    public override AbstractBrickModifier Clone()
    {
        // Only the delay is carried over; the clone starts with empty ghost, anchor and tween
        // state.
        return new GhostsBrickModifier(_delay);
    }

    public void SetForegroundLayer(int foregroundLayer)
    {
        _foregroundLayer = foregroundLayer;
    }

    public void SetTower(Tower tower)
    {
        _tower = tower;
    }

    public void SetGameController(AbstractGameController gameController)
    {
        _gameController = gameController;
        // Subscribes so that leaving the "GAME" state drops the brick; the handler unsubscribes
        // itself.
        _gameController.stateChange += _HandleStateChanged;
    }

    private void _StartFloating()
    {
        _floating = true;

        // Collisions are only watched while floating, and `_RemoveGhosts` detaches the handler
        // again.
        _brick.collisionEnter += _HandleBrickCollision;
        // The floating brick is left out of tower height while carried; `_RemoveGhosts` sets this
        // back.
        _brick.ignoreInHeightCalculations = true;

        // Start tornado rotation
        _rotateDirection = 1;
        // The target angle is 3–12° more counterclockwise than the brick's current z angle,
        // reached over one second with an elastic overshoot.
        _toAngle = Random.Range(_ROTATION_RANGE_MIN, _ROTATION_RANGE_MAX) * _rotateDirection + _brick.rotation.eulerAngles.z;
        _tweeners.Add(DG.Tweening.DOTween.To(() => _brick.rotation, x => _brick.rotation = x, new Vector3(0f, 0f, _toAngle), _ROTATION_TIME).SetEase(DG.Tweening.Ease.OutElastic));

        _verticalForce = 17.5f * _brick.scale;
        // Pushes the brick further out on the side it is already on: positive local x gives +2 ×
        // scale, otherwise −2 × scale.
        _horizontalForce = _brick.localPosition.x > 0f ? _HORIZONTAL_FORCE * _brick.scale : -_HORIZONTAL_FORCE * _brick.scale;
        // Vertical force eases from 21.5 × scale to 18 × scale over one second, so the 17.5 ×
        // scale set above applies only until the tween's first update. With scale 2 that is 43
        // falling to 36.
        _tweeners.Add(DG.Tweening.DOTween.To(_UpdateBrickForce, 21.5f * _brick.scale, 18f * _brick.scale, _ROTATION_TIME).SetEase(DG.Tweening.Ease.Linear));
        _PlayGrabAudio();
    }

    /*
     *  This method may seem pointless since it does nothing over adding the tween directly,
     * 	but the _brick is likely to be null by the time the completion callback is called, so
     * 	we don't want the tween to adjust the brick's value, otherwise it would spit Null Reference exceptions.
     */
    private void _UpdateBrickForce(float pNewValue)
    {
        _verticalForce = pNewValue;
    }

    private void _RemoveGhosts()
    {
        // The physics release runs at most once and is skipped when the brick is already gone.
        if (!_falling && _brick != null)
        {
            _CleanupTweeners();
            _falling = true;
            _brick.ignoreInHeightCalculations = false;
            _verticalForce = 0f;
            _horizontalForce = 0f;
            _brick.collisionEnter -= _HandleBrickCollision;
        }

        if (!_skullsMovingOut) {
            _skullsMovingOut = true;
            _skullsOutComplete = 0;
            // With no ghosts there is nothing to fade, so the modifier removes itself at once.
            if (_ghosts.Count == 0) {
                _brick.RemoveModifier(this);
            }
            else {
                for (int i = 0; i < _ghosts.Count; i++) {
                    Ghost ghost = _ghosts[i];

                    // Each ghost drifts to a random point within ±2.5 units of where it is and
                    // fades over half a second. Both tweens go into `_tweeners` so Cleanup can
                    // kill them.
                    Vector3 randomOffset = ghost.globalPosition + new Vector3(Random.Range(-_FADE_OUT_MAX_DISTANCE, _FADE_OUT_MAX_DISTANCE), Random.Range(-_FADE_OUT_MAX_DISTANCE, _FADE_OUT_MAX_DISTANCE), 0f);
					_tweeners.Add(DG.Tweening.DOTween.To(() => ghost.globalPosition, x => ghost.globalPosition = x, randomOffset, 0.5f));
					_tweeners.Add(DG.Tweening.DOTween.To(() => ghost.alpha, x => ghost.alpha = x, 0f, 0.5f).OnComplete(_HandleSkullOutComplete));
                }
            }
        }
    }

    private void _PlayAttackAudio ()
    {
        _attackAudioEffect = new RandomAudioEffect(new[] 
        {
            "SFX_SKELETON_ATTACK_1",
            "SFX_SKELETON_ATTACK_2",
            "SFX_SKELETON_ATTACK_3",
            "SFX_SKELETON_ATTACK_4"
        });
        _attackAudioEffect.Start();
    }

    private void _PlayGrabAudio()
    {
        _grabAudioEffect = new RandomAudioEffect(new[] 
        {
            "SFX_SKELETON_BITE_1",
            "SFX_SKELETON_BITE_2"
        });
        _grabAudioEffect.finish += _HandleGrabAudioFinished;
        _grabAudioEffect.Start();
    }

    private void _HandleBrickCollision(Brick obj, Collision2D collision)
    {
        // The drop happens on touching the brick currently at the top of the tower or any object
        // tagged "currentBrick"; other contacts are ignored.
        var otherBrick = TowerPartColliderManager.GetTowerPart(collision.collider);
        var lastBrick = _tower.GetLastBrick();
        if (lastBrick != null && lastBrick == otherBrick) {
            _RemoveGhosts();
        }
        else if (collision.gameObject.tag == "currentBrick") {
            _RemoveGhosts();
        }
    }

    private void _HandleSkullOutComplete ()
    {
        _skullsOutComplete++;
        // The modifier is removed only when the count of finished fades matches the number of
        // ghosts.
        if (_ghosts.Count == _skullsOutComplete) {
            _brick.RemoveModifier(this);
        }
    }

    private void _HandleGrabAudioFinished(AbstractEffect effect)
    {
        effect.finish -= _HandleGrabAudioFinished;
        // Plays another random bite sound each time one ends, for as long as the brick is floating
        // and not falling.
        if (_floating && !_falling) {
            _PlayGrabAudio();
        }
    }

    private void _HandleGhostInitialized(WorldObject worldObject)
    {
        // The chosen anchor is removed from the pool, so no two ghosts share an anchor.
        var offset = _offsets[Random.Range(0, _offsets.Count - 1)];
        _offsets.Remove(offset);
        _ghostOffsets.Add(worldObject, offset);

        _ghosts.Add((Ghost)worldObject);
    }

    private void _HandleStateChanged (string newState, string prevState)
    {
        // Any state other than "GAME" drops the brick. The handler detaches itself first so the
        // drop is triggered only once.
        if (newState != "GAME") {
            _gameController.stateChange -= _HandleStateChanged;
            _RemoveGhosts();
        }
    }
}
