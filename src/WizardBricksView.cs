/*
 * Draws the wizard's remaining bricks as sprites orbiting the skin on ellipses, one per unit of
 * the bricks-left model at construction. Show builds three tilted layers and spawns the bricks.
 * Unless the show is instant, Update reveals them over about two seconds with poofs and pop
 * sounds, then tweens the orbit speed from 0 to 1. Each later drop in the model removes that many
 * bricks with a larger poof. Hide does nothing.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;

public class WizardBricksView : AbstractDataView {
	// Sounds
    private const float _TIME_BETWEEN_INTRO_AUDIO = 0.075f;

    private int _brickCount;
    private List<BrickStruct> _bricks;
    private GameObject _skin;
    private DataModelInt _bricksLeft;
    /// <summary>
    /// The number of bricks to spawn, read once. Later model changes only remove bricks.
    /// </summary>
    private int _initialBricksLeft;
    private IBrickPicker _brickPicker;
    /// <summary>
    /// Index of the first brick not yet revealed by the intro.
    /// </summary>
    private int _brickIndex;
    private float _time;
    private bool _animating;
    /// <summary>
    /// Multiplies every brick's angular speed. At 0 the orbit stays frozen until the intro ends.
    /// </summary>
    private float _speedScale;
	private float _timeSinceBrickSpawnAudio = 0;
    private string _brickPack;
	
    public WizardBricksView(GameObject skin, string brickPack, IBrickPicker brickPicker, DataModelInt bricksLeft) : base (bricksLeft) {
        _brickPack = brickPack;
        _bricksLeft = bricksLeft;
        _brickPicker = brickPicker;
        _initialBricksLeft = _bricksLeft.value;
        _bricksLeft.valueChanged += _HandleBricksLeftChanged;
        _skin = skin;
        _bricks = new List<BrickStruct>();
        _time = 0;
        _speedScale = 0;
        _brickIndex = 0;
        _animating = false;
    }

    override public void Cleanup() {
        if (_bricksLeft != null) {
            _bricksLeft.valueChanged -= _HandleBricksLeftChanged;
        }
        DoTweenUtil.CleanupTweens(this);
    }

    override public void Show(bool instant) {
        // Create layers
        List<GameObject> layers = new List<GameObject>();
        for (int l = 0; l < 3; ++l) {
            GameObject layer = new GameObject();
            layers.Add(layer);
            layer.transform.SetParent(_skin.transform);
            layer.transform.localScale = Vector3.one;
            layer.transform.localPosition = Vector3.zero;
            // Layers are turned 75, 90 and 105 degrees for l = 0, 1, 2, and the outer two sit 0.1
            // higher, so the three ellipses fan apart.
            layer.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90 + (l - 1) * 15));
            layer.transform.localPosition = new Vector3(0, Mathf.Abs(l - 1) * 0.1f, 0);
            WBTools.SetLayerRecursively(layer, _skin.layer);
        }

        // Add bricks
        for (int i = 0; i < _initialBricksLeft; ++i) {
            // Bricks are dealt round-robin across the three layers.
            GameObject layer = layers[i % layers.Count];
            BrickStruct brickStruct = new BrickStruct();
            brickStruct.brick = Singleton<ResourceManager>.instance.InstantiateByName(_brickPicker.ChooseBrick() + _brickPack, Vector3.zero, layer);
            // Bricks start evenly spaced. With 8 bricks, brick 2 starts 2/8 of the way round the
            // orbit, a quarter turn.
            brickStruct.angle = (float)i / (float)(_initialBricksLeft) * Mathf.PI * 2;
            // Both bounds are negative, so with a positive _speedScale every brick's angle
            // decreases, at slightly different rates.
            brickStruct.velocity = Random.Range(-1f, -1.5f);
            brickStruct.sprite = brickStruct.brick.GetComponent<SpriteRenderer>();
            brickStruct.sprite.sortingLayerName = "Wizards";
            brickStruct.brick.transform.localScale = new Vector3(0.3f, 0.3f, 1);
            // Inserting at the front keeps the list in reverse spawn order. The intro reveals from
            // index 0, and removal takes from the end.
            _bricks.Insert(0, brickStruct);
            WBTools.SetLayerRecursively(brickStruct.brick, _skin.layer);
            if (!instant) {
                // We're showing this in Update(), so let's hide the brick for now
                brickStruct.brick.SetActive(false);
            }
        }
		
        // An instant show starts orbiting at full speed at once. Otherwise Update runs the intro.
        if (!instant) {
            _animating = true;
        } else {
            _speedScale = 1;
        }
    }
    override public void Hide(bool instant) {
    }

    override public void Update() {
        if (_animating) {
            _time += Time.deltaTime;
            _timeSinceBrickSpawnAudio += Time.deltaTime;

            float delayedTime = _time / 2f;
            // Halving time stretches the reveal to two seconds. With 10 bricks at 1 second,
            // RoundToInt(10 × 0.5) makes 5 visible.
            int bricksToAppear = Mathf.Min(_bricks.Count, Mathf.RoundToInt((float)_bricks.Count * delayedTime));
            for (int i = _brickIndex; i < bricksToAppear; ++i) {
                BrickStruct brickStruct = _bricks[i];
                GameObject brick = brickStruct.brick;
                brick.SetActive(true);
                GameObject poof = Singleton<ResourceManager>.instance.InstantiateByName("BRICK_SPAWN_POOF_SMALL", Vector3.zero, brick.transform.parent.gameObject);
                poof.transform.localPosition = brick.transform.localPosition;
                WBTools.SetLayerRecursively(poof, brick.layer);

                List<Renderer> rs = WBTools.GetComponentsRecursively<Renderer>(poof);
                foreach (Renderer r in rs) {
                    // Sorted one above the brick so the poof draws over it.
                    r.sortingOrder = brickStruct.sprite.sortingOrder + 1;
                }
            }
			// Pops play at most every 0.075 s. The last argument rises from 1 at the start to 2.5
			// when delayedTime reaches 1.
			if (_timeSinceBrickSpawnAudio > _TIME_BETWEEN_INTRO_AUDIO) {
				_timeSinceBrickSpawnAudio = 0;
				MonoBehaviourSingleton<AudioManager>.instance.PlaySfx("SFX_BUBBLE_POP", 1, 0, 1 + delayedTime * 1.5f);
			}
            _brickIndex = bricksToAppear;
            // Once every brick is visible, the speed scale tweens from 0 to 1 over 2 seconds and
            // the intro stops.
            if (_brickIndex == _bricks.Count) {
                DoTweenUtil.AddTween(this, DOTween.To(
                    () => { return _speedScale; },
                    x => _speedScale = x,
                    1,
                    2
                ));
                _animating = false;
            }
        }
        for (int i = 0; i < _bricks.Count; ++i) {
            GameObject brick = _bricks[i].brick;
            _bricks[i].angle += _speedScale * Time.deltaTime * _bricks[i].velocity;
            // The orbit is an ellipse with radii 2 and 9 in layer space, which the layer's
            // rotation then turns.
            float offsetX = Mathf.Cos(_bricks[i].angle) * 2;
            float offsetY = Mathf.Sin(_bricks[i].angle) * 9;
            // sin(angle - π/2) equals -cos(angle), so the scale runs from 0.6 to 0.8 and is
            // largest on the negative-x side.
            float scale = 0.7f + Mathf.Sin(_bricks[i].angle - Mathf.PI / 2) * 0.1f;
            // The same test puts those bricks in front at sorting order 100 and the rest behind at
            // 0.
            _bricks[i].sprite.sortingOrder = Mathf.Sin(_bricks[i].angle - Mathf.PI / 2) > 0 ? 100 : 0;
            brick.transform.localPosition = new Vector3(offsetX, offsetY);
            brick.transform.localScale = new Vector3(scale, scale, 1);
            // Each brick's spin is offset by its index and turns 30 degrees per second.
            brick.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, i * 1337 + Time.time * 30));
        }
    }

    private void _RemoveBrick() {
        if (_bricks.Count > 0) {
            // The last entry is the earliest spawned brick.
            BrickStruct brickStruct = _bricks[_bricks.Count - 1];
            GameObject brick = brickStruct.brick;
            GameObject poof = Singleton<ResourceManager>.instance.InstantiateByName("BRICK_SPAWN_POOF", brick.transform.localPosition, brick.transform.parent.gameObject);
            WBTools.SetLayerRecursively(poof, brick.layer);
            _bricks.Remove(brickStruct);
            Object.Destroy(brick);
        }
    }

    private void _HandleBricksLeftChanged(int bricksLeft, int bricksLeftPrev) {
        // Only decreases remove bricks, one per unit, so 7 to 4 removes three. Increases add none,
        // and removal stops once the list is empty.
        if (bricksLeft < bricksLeftPrev) {
            for (int counter = 0; counter < (bricksLeftPrev - bricksLeft); counter++) {
                _RemoveBrick();
            }
        }
    }

    /// <summary>
    /// A class rather than a struct, so _bricks[i].angle += changes the stored entry.
    /// </summary>
    private class BrickStruct {
        public GameObject brick;
        public float angle;
        public float velocity;
        public SpriteRenderer sprite;
    }
}
