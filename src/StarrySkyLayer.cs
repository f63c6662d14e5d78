/*
 * Builds a night sky with a moon and stars, and wraps each star child in a Star. Every frame it
 * updates the stars and twirls a random one at random intervals. It also cleans up dropped stars
 * once they fall below the camera view. DropStar moves a random star from _stars to _fallenStars,
 * and DropMoon turns the moon into a physics body hanging from its anchor. Only stars in _stars
 * get Update; fallen stars move by physics alone.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class StarrySkyLayer : BackgroundLayer {
    /// <summary>
    /// A random star twirls every 2 to 5 seconds.
    /// </summary>
    private const float _MIN_TIME = 2;
    private const float _MAX_TIME = 5;

    private List<GameObject> _starObjects;
    private List<Star> _stars;
    private List<Star> _fallenStars;
    private float _twinkleTime;
    private float _time;
    private GameObject _moon;
    private Rigidbody2D _moonRigidBody;
    private Camera _camera;

    public StarrySkyLayer(Camera camera, string sortingLayerIn) : base(sortingLayerIn, 0) {
        _camera = camera;

        GameObject starrySky = Singleton<ResourceManager>.instance.InstantiateByName("STARRY_SKY");
        GameObject stars = WBTools.FindChildByName(starrySky, "Stars");
        _moon = WBTools.FindChildByName(starrySky, "Moon");

        _stars = new List<Star>();
        _fallenStars = new List<Star>();
        for(int i = 0; i < stars.transform.childCount; i++) {
            var star = stars.transform.GetChild(i).gameObject;
            _stars.Add(new Star(star));
        }

        WBTools.SetLayerRecursively(starrySky, _layerContainer.layer);
        AddGameObject(starrySky);

        _time = 0;
        _twinkleTime = Random.Range(_MIN_TIME, _MAX_TIME);
    }

    public override void Cleanup() {
        // Only stars still in _stars are cleaned here, before the base cleanup.
        if(_stars != null) {
            foreach(var star in _stars) {
                star.Cleanup();
            }
        }

        base.Cleanup();
    }

    public void DropMoon() {
        // This guard makes repeated calls add no second body or joint.
        if(_moonRigidBody == null) {
            // The anchor's local position becomes the joint anchor. Its current world position
            // becomes connectedAnchor, which is in world space when there is no connected body, so
            // the moon swings from where the anchor is now.
            var moonAnchor = WBTools.FindChildByName(_moon, "Anchor").transform.localPosition;
            var worldMoonAnchor = WBTools.FindChildByName(_moon, "Anchor").transform.position;

            _moonRigidBody = _moon.AddComponent<Rigidbody2D>();
            _moonRigidBody.gravityScale = 3;
            _moonRigidBody.angularDrag = 50;

            var moonJoint = _moon.AddComponent<HingeJoint2D>();
            moonJoint.anchor = moonAnchor;
            moonJoint.connectedAnchor = worldMoonAnchor;
        }
    }

    public void DropStar() {
        // The sound plays even when there are no stars left to drop.
        new LocalRandomAudioEffect(new string[]
        {
            "SFX_STAR_MOVE_1",
            "SFX_STAR_MOVE_2",
            "SFX_STAR_MOVE_3",
            "SFX_STAR_MOVE_4"
        }).Start();

        if(_stars.Count > 0) {
            Star star = _stars[Random.Range(0, _stars.Count)];
            star.Drop();
            _stars.Remove(star);
            _fallenStars.Add(star);
        }
    }

    public override void Update() {
        base.Update();

        foreach(Star star in _stars) {
            star.Update();
        }

        // Stars are collected first because removing from _fallenStars while looping over it would
        // throw.
        List<Star> toRemove = new List<Star>();
        foreach(Star star in _fallenStars) {
            // A viewport y below 0 means the star's position has passed the bottom edge of the
            // camera.
            if(_camera.WorldToViewportPoint(star.gameObject.transform.position).y < 0) {
                toRemove.Add(star);
            }
        }
        foreach(Star star in toRemove) {
            _fallenStars.Remove(star);
            star.Cleanup();
        }

        _time += Time.deltaTime;
        // The timer resets even if the chosen star is busy, so that turn is skipped rather than
        // retried. For example, with _twinkleTime 3.2, one pick happens after 3.2s.
        if(_stars.Count > 0 && _time > _twinkleTime) {
            Star star = _stars[Random.Range(0, _stars.Count)];
            if(!star.falling && !star.animating) {
                star.Twirl();
            }
            _twinkleTime = Random.Range(_MIN_TIME, _MAX_TIME);
            _time = 0;
        }
    }
}
