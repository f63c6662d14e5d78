/*
 * Plays a lightning strike on demand. DoLightning spawns a full-screen white flash, picks a random
 * strike column across the camera view, plays one of three strike sounds and builds a bolt of
 * LineRenderer segments that may branch recursively. Update then fades the flash out within 0.1 s,
 * fades the bolts between 0.2 s and 0.4 s, and destroys them at 0.4 s. All of this is timed from
 * the _time counter that DoLightning resets.
 */
using System.Collections.Generic;
using UnityEngine;

public class LightningLayer : BackgroundLayer
{
    private const float _FLASH_DURATION = 0.1f;
    private const float _FLASH_ALPHA = 0.65f;
    private const float _LIGHTNING_DURATION = 0.4f;
    private const float _LIGHTNING_FADE_DURATION = 0.2f;
    private const float _LIGHTNING_BOTTOM_RANDOM_OFFSET = 5f / 48f;
    /// <summary>
    /// Compared with an integer roll in 0–99, so a branch happens when the roll is 21 or higher,
    /// 79% of the time.
    /// </summary>
    private const float _LIGHTNING_BRANCH_CHANCE = 20f;
    private const float _LIGHTNING_RANDOM_OFFSET = 20f;
    private const int _LIGHTNING_MAX_BRANCHES = 4;
    private const int _LIGHTNING_BRANCH_POSITION = 3;
    private const float _LIGHTNING_BOTTOM_OFFSET = 0f;

    private Camera _camera;
    private List<LineRenderer> _lineRenderers = new List<LineRenderer>();
    private string _resource;

    /// <summary>
    /// Static, so the branch limit is shared by every LightningLayer; DoLightning resets it before
    /// each bolt.
    /// </summary>
    private static int _BRANCH_COUNT;
    private float _time;

    private Renderer _lightningFlash;

    public LightningLayer(string sortingLayer, Camera camera, float parallaxMultiplier) : base(sortingLayer, parallaxMultiplier){
        _camera = camera;
    }

    public override void Cleanup() {
        _ClearLightning();
        MaterialUtil.CleanupMaterials(this);
        base.Cleanup();
    }

    private void _ClearLightning() {
        foreach(LineRenderer lineRenderer in _lineRenderers) {
            Object.Destroy(lineRenderer.gameObject);
        }
        _lineRenderers.Clear();
    }

    public void DoLightning() {
        _time = 0f;

        Vector3 topLeft = _camera.ViewportToWorldPoint(new Vector3(0f, 0f));
        topLeft.z = 0;

        GameObject flash = Singleton<ResourceManager>.instance.InstantiateByName("LIGHTNING_FLASH", Vector3.zero, _layerContainer);
        WBTools.SetLayerRecursively(flash, _layerContainer.layer, WBTools.LayerType.ANY);
        SpriteRenderer flashSR = flash.GetComponent<SpriteRenderer>();
        flash.transform.localScale = new Vector3(100, 100);
        flash.transform.position = topLeft;
        _lightningFlash = flash.GetComponent<Renderer>();
        _lightningFlash.sortingLayerName = sortingLayer;

        Material mat = _lightningFlash.material;
        MaterialUtil.AddMaterial(this, mat);
        mat.color = new Color(1, 1, 1, _FLASH_ALPHA);

        float lightningStrike = Random.Range(0f, 1f);
        Vector3 top = _camera.ViewportToWorldPoint(new Vector3(lightningStrike, 1f));
        top.z = 0;
        // The bottom end drifts up to 5/48 of the view width from the top; a strike at 0.5 ends
        // between about 0.396 and 0.604.
        Vector3 bottom = _camera.ViewportToWorldPoint(new Vector3(lightningStrike + Random.Range(-_LIGHTNING_BOTTOM_RANDOM_OFFSET, _LIGHTNING_BOTTOM_RANDOM_OFFSET), 0f));
        bottom.z = 0;

        bottom.y = bottom.y;

        LocalRandomAudioEffect audioEffect = new LocalRandomAudioEffect(new string[]{AudioName.LIGHTNING_STRIKE_01, AudioName.LIGHTNING_STRIKE_02, AudioName.LIGHTNING_STRIKE_03}, 1f, 0.0f, 0.95f, 1.05f);
        audioEffect.Start();

        _BRANCH_COUNT = 0;
        _CreateLightningBranch(top, bottom);
    }

    public override void Update()
    {
        base.Update();

        _time += Time.deltaTime;

        if(_lightningFlash != null) {
            // Linear fade from 0.65 at t = 0 to 0 at t = 0.1 s; at t = 0.05 the alpha is 0.325.
            float alpha = (_FLASH_DURATION - _time) / _FLASH_DURATION * _FLASH_ALPHA;
            Material mat = _lightningFlash.material;
            mat.color = new Color(1f, 1f, 1f, alpha);

            if(alpha <= 0f) {
                // Unity's overloaded null check treats the destroyed flash as null on later
                // frames, which ends this block.
                Object.Destroy(_lightningFlash.gameObject);
            }
        }

        if(_lineRenderers.Count > 0) {
            if(_time > _LIGHTNING_FADE_DURATION) {
                foreach(LineRenderer lineRenderer in _lineRenderers) {
                    // Ramps from 0 at 0.2 s to 1 at 0.4 s, so bolt alpha at t = 0.3 s is 0.5.
                    float alpha = (_time - _LIGHTNING_FADE_DURATION) / (_LIGHTNING_FADE_DURATION);
                    Color color = new Color(1f, 1f, 1f, 1f - alpha);
                    lineRenderer.startColor = color;
                    lineRenderer.endColor = color;
                }
            }

            if(_time >= _LIGHTNING_DURATION) {
                _time = 0f;

                _ClearLightning();
            }
        }
    }
    
    private void _CreateLightningBranch(Vector3 top, Vector3 bottom) {
        _BRANCH_COUNT++;

        GameObject newObj = Singleton<ResourceManager>.instance.InstantiateByName("LIGHTNING_PART", top, _layerContainer);
        Renderer newObjRenderer = newObj.GetComponent<Renderer>();
        newObjRenderer.sortingLayerName = sortingLayer;
        
        LineRenderer newObjLineRenderer = newObj.GetComponent<LineRenderer>();
        WBTools.SetLayerRecursively(newObjLineRenderer.gameObject, _layerContainer.layer, WBTools.LayerType.ANY);
        _lineRenderers.Add(newObjLineRenderer);

        // Writes positions 0 to 9, so the LIGHTNING_PART line renderer needs at least ten
        // positions; point i sits at i/9 of the way from top to bottom.
        for(int i=0; i<10; i++) {
            Vector3 point = Vector3.Lerp(top, bottom, i/9f);

            // The first point stays exactly on top, so a branch stays joined to the parent point
            // it started from; the rest jitter up to one unit sideways.
            if(i > 0) {
                point += new Vector3(Random.Range(-1f, 1f), 0);
            }
            
            newObjLineRenderer.SetPosition(i, point);

            // The counter is incremented on entry, so with a limit of 4 a strike has at most four
            // segments. The child is built in the middle of the parent's loop, before the parent's
            // remaining points.
            if(i == _LIGHTNING_BRANCH_POSITION && _BRANCH_COUNT < _LIGHTNING_MAX_BRANCHES && (Random.Range(0, 100) > _LIGHTNING_BRANCH_CHANCE)) {
                Vector3 newBottom = bottom;
                newBottom.x += Random.Range(-_LIGHTNING_RANDOM_OFFSET, _LIGHTNING_RANDOM_OFFSET);
                
                _CreateLightningBranch(point, newBottom);
            }
        }
    }
}
