/*
 * Spawns wave sprites in a container fixed at the bottom centre of the camera view. Every 1.4
 * seconds, Update creates one wave of random size. The wave fades and stretches in and out over 6
 * seconds while sliding right, and is destroyed when the slide ends. Tweens and waves sit in lists
 * that the tweens leave when killed, so Cleanup can kill whatever is still running and destroy the
 * remaining waves. The container's vertical scale follows the layer's zoom each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class WavesLayer : BackgroundLayer {
    private const float _TIME_BETWEEN_WAVES = 1.4f;
    private const float _START_SCALE_Y = 0.2f;
    private const float _END_SCALE_Y = 0.7f;
    private const float _TIME = 6;
    private const float _MOVE_X_AMOUNT = 4;
    private const float _START_ALPHA = 0.0f;
    private const float _END_ALPHA = 1f;

    private Vector3 _bottomLeft;
    private Vector3 _topRight;
    private float _time;
    private float _height;
    private float _y;
    private float _maxScale;
    private float _minScale;
    private string _waveResourceName;

    private GameObject _waveContainer;
    private List<GameObject> _waves;
    private List<Sequence> _sequences = new List<Sequence>();
    private List<Tweener> _tweeners = new List<Tweener>();

    public WavesLayer(float y, float height, float maxScale, float minScale, string sortingLayer, Camera camera, float parallaxMultiplier, string waveResourceName = "WAVE") : base(sortingLayer, parallaxMultiplier) {
        _waves = new List<GameObject>();
        _waveContainer = new GameObject();
        _waveContainer.name = "WaveContainer";
        _waveContainer.layer = _layerContainer.layer;
        _waveContainer.transform.SetParent(_layerContainer.transform, false);
        Vector3 center = camera.ViewportToWorldPoint(new Vector3(0.5f, 0));
        center.z = 0;
        _waveContainer.transform.position = center;
        _waveContainer.transform.localScale = Vector3.one;

        // The screen bounds are stored in container-local space once, at construction.
        _bottomLeft = _waveContainer.transform.InverseTransformPoint(camera.ViewportToWorldPoint(new Vector3(0, 0)));
        _topRight = _waveContainer.transform.InverseTransformPoint(camera.ViewportToWorldPoint(new Vector3(1, 1)));
        _y = y;
        _height = height;
        _maxScale = maxScale;
        _minScale = minScale;
        _waveResourceName = waveResourceName;
    }

    public override void Cleanup() {
        if(_sequences != null) {
            // Iterates over a copy because killing a sequence runs its OnKill, which removes it
            // from _sequences.
            foreach(Sequence seq in _sequences.ToArray()) {
                if(seq != null && seq.IsActive()) {
                    seq.Kill();
                }
            }
            _sequences.Clear();
        }

        if(_tweeners != null) {
            foreach(Tweener tw in _tweeners.ToArray()) {
                if(tw != null && tw.IsActive()) {
                    tw.Kill();
                }
            }
            _tweeners.Clear();
        }

        if(_waves != null) {
            foreach(GameObject wave in _waves) {
                if(wave != null) {
                    DOTween.Kill(wave);
                    var sr = wave.GetComponent<SpriteRenderer>();
                    DOTween.Kill(sr);
                    GameObject.Destroy(wave);
                }
            }
        }

        base.Cleanup();
    }

    public override void Update() {
        base.Update();
        _time += Time.deltaTime;
        _waveContainer.transform.localScale = new Vector3(1, _zoom, 1);

        // At most one wave spawns per frame. Setting the timer back to 0 drops any leftover time.
        if (_time > _TIME_BETWEEN_WAVES) {
            var wave = Singleton<ResourceManager>.instance.InstantiateByName(_waveResourceName, Vector3.zero, _waveContainer);
            float randomScaleMod = Random.Range(0, 1f);
            float scaleRange = (_maxScale - _minScale);
            // With max 1.5, min 0.5 and a random value of 0.25, scale = 1.5 - 0.25 * 1 = 1.25.
            float scale = _maxScale - (randomScaleMod * scaleRange);

            SpriteRenderer sr = wave.GetComponent<SpriteRenderer>();
            Color c = sr.color;
            c.a = _START_ALPHA;
            sr.color = c;
            // Each wave starts transparent and flattened to 0.2 of its width.
            wave.transform.localScale = new Vector3(scale, scale * _START_SCALE_Y);

            Sequence seq = DOTween.Sequence();
            // The fade and scale sequences run side by side, 3s up and 3s down. At the midpoint,
            // alpha reaches 1 and height reaches 0.7 of width.
            seq.Append(sr.DOFade(_END_ALPHA, _TIME / 2));
            seq.Append(sr.DOFade(_START_ALPHA, _TIME / 2));
            seq.OnKill(() => { _sequences.Remove(seq); });
            _sequences.Add(seq);

            Sequence scaleSeq = DOTween.Sequence();
            scaleSeq.Append(wave.transform.DOScale(new Vector3(scale, scale * _END_SCALE_Y), _TIME / 2));
            scaleSeq.Append(wave.transform.DOScale(new Vector3(scale, scale * _START_SCALE_Y), _TIME / 2));
            scaleSeq.OnKill(() => { _sequences.Remove(scaleSeq); });
            _sequences.Add(scaleSeq);

            // The same random value sets the height, so larger waves sit lower. For example, 0.25
            // with _height 2 places the wave 0.5 above _y.
            float wavePos = randomScaleMod * _height;
            wave.transform.localPosition = new Vector3(Random.Range(_bottomLeft.x, _topRight.x), _bottomLeft.y + _y + wavePos);
            // The wave slides 4 times its scale to the right over 6s, ending together with the
            // fade and scale sequences. Completion then destroys it.
            Tweener tw = wave.transform.DOLocalMove(wave.transform.localPosition + new Vector3(_MOVE_X_AMOUNT * scale, 0), _TIME).OnComplete(() => { _HandleTweenComplete(wave); });
            tw.OnKill(() => { _tweeners.Remove(tw); });
            _tweeners.Add(tw);

            _waves.Add(wave);
            WBTools.SetLayerRecursively(wave, _waveContainer.layer);
            _time = 0;
        }
    }

    /// <summary>
    /// Drops the wave from tracking if it is still listed, then destroys it.
    /// </summary>
    private void _HandleTweenComplete(GameObject wave) {
        if(_waves.Contains(wave)) {
            _waves.Remove(wave);
        }

        GameObject.Destroy(wave);
    }
}
