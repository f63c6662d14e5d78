/*
 * Animates one star sprite. It has a random starting tilt, an idle pulsing scale, an occasional
 * twirl tween and a physics drop. The owner calls Update every frame; it applies and decays the
 * spin speed and, while the star is neither falling nor twirling, drives the pulse. Twirl and Drop
 * set the animating and falling flags that pause the pulse. Cleanup kills the twirl sequence and
 * any tweens on the object, then destroys it.
 */
using UnityEngine;
using DG.Tweening;

public class Star : IUpdatable, ICleanup {
    public GameObject gameObject { get; private set; }
    public bool falling { get; private set; }
    public bool animating { get; private set; }

    private float _time;
    private float _rotationSpeed;
    private Sequence _twirlSequence;
    private bool _playSounds;

    public Star(GameObject go, bool playSounds = true) {
        _playSounds = playSounds;

        gameObject = go;
        gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(0f, 360f)));
    }

    public void Cleanup() {
        _CleanupTwirlSequence();

        if(gameObject != null) {
            DOTween.Kill(gameObject);
            Object.Destroy(gameObject);
        }
    }

    private void _CleanupTwirlSequence() {
        if(_twirlSequence != null && _twirlSequence.IsActive()) {
            _twirlSequence.Kill();
        }

        _twirlSequence = null;
    }

    public void Update() {
        _time += Time.deltaTime;
        // The spin speed decays by 200 degrees per second each second and is clamped at zero. The
        // 600 set after a twirl's rotation therefore fades to 0 over 3 seconds.
        gameObject.transform.rotation = Quaternion.Euler(gameObject.transform.rotation.eulerAngles + new Vector3(0, 0, _rotationSpeed * Time.deltaTime));
        _rotationSpeed -= 200 * Time.deltaTime;
        _rotationSpeed = Mathf.Max(0, _rotationSpeed);

        if(!falling && !animating) {
            // The pulse scale swings between 0.7 and 1.3. Adding the product of the star's x and y
            // to the phase keeps stars at different spots out of step.
            float amt = 1 + Mathf.Sin(_time * 2 + gameObject.transform.position.y * gameObject.transform.position.x) * 0.3f;
            gameObject.transform.localScale = new Vector3(amt, amt);
        }
    }

    public void Drop() {
        falling = true;
        DOTween.Kill(gameObject);
        
        // The clone is made before the Rigidbody2D is added, so it stays put. Its dark tint and
        // its place one sorting order behind leave a silhouette where the star was.
        GameObject ghostStar = Object.Instantiate(gameObject);
        SpriteRenderer sr = ghostStar.GetComponent<SpriteRenderer>();
        sr.color = ColorUtil.FromHex(0x2E1D5B);
        sr.sortingOrder = gameObject.GetComponent<SpriteRenderer>().sortingOrder - 1;
        ghostStar.transform.SetParent(gameObject.transform.parent, true);

        Rigidbody2D rb = gameObject.AddComponent<Rigidbody2D>();
        // Random.Range with ints excludes the upper bound, so the sideways impulse is -2, -1, 0 or
        // 1 and the upward impulse is 6. The spin is 40 times that x, for example -80 for -2.
        Vector2 forceVector = new Vector3(Random.Range(-2, 2), 6);
        rb.AddForce(forceVector, ForceMode2D.Impulse);
        rb.angularVelocity = forceVector.x * 40;
    }

    public void Twirl() {
        animating = true;

        _CleanupTwirlSequence();

        // The sequence scales to 2 in 0.3s, adds 180 degrees with a back ease over 1s, waits 2s,
        // then scales back to 1 in 0.3s. That is 3.6s in all.
        _twirlSequence = DOTween.Sequence();
        _twirlSequence.Append(gameObject.transform.DOScale(2, 0.3f));
        _twirlSequence.Append(gameObject.transform.DORotate(new Vector3(0, 0, 180), 1, RotateMode.LocalAxisAdd).SetEase(Ease.InBack).OnComplete(_HandleRotationComplete));
        _twirlSequence.Append(gameObject.transform.DOScale(1, 0.3f).SetDelay(2));
        _twirlSequence.OnComplete(_HandleSequenceComplete);    
    }

    private void _HandleRotationComplete()
    {
        if(_playSounds)
        {
            new LocalRandomAudioEffect(new string[]
            {
                "SFX_STAR_MOVE_1",
                "SFX_STAR_MOVE_2",
                "SFX_STAR_MOVE_3",
                "SFX_STAR_MOVE_4"
            }).Start();
        }
        
        // Starts a free spin after the rotation, which Update then slows down.
        _rotationSpeed = 600;
    }

    private void _HandleSequenceComplete()
    {
        animating = false;
        // Resetting _time restarts the pulse phase once the twirl ends.
        _time = 0;
    }
}
