/*
 * Draws a pacer line and a pacer sprite that follow a height read from the game model, and dims
 * the pacer's shader effect when the pacer stops. SetGameModel fetches the PACER_HEIGHT and
 * PACER_SPEED models once and creates both objects. Each frame, Update maps the pacer height from
 * the zoomable game camera into the background camera's space and switches between the pause and
 * resume tweens when the speed changes. The _pacerEffect property sends every tween step into the
 * material's _Effect float.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class LeaderboardPaceLineLayer : BackgroundLayer, IGameModelInjectable
{
    private DataModelFloat _pacerSpeed;
    private DataModelFloat _pacerHeight;
    private Camera _backgroundCamera;
    private GameObject _paceLineObject;
    private GameObject _paceLayer;
    private GameModel _gameModel;
    private Material _pacerMaterial;
     /// <summary>
     /// Every write, including each tween step, also sets _Effect on _pacerMaterial, so the
     /// material must exist before any tween starts.
     /// </summary>
     private float _pacerEffect {
        get {
            return _GetPacerEffect();
        } set {
            _SetPacerEffect(value);
        }
    }
    private float __pacerEffect = 1f;
    /// <summary>
    /// Records which transition ran last, so pause and resume each fire once per stop or start
    /// rather than every frame; a negative speed triggers neither.
    /// </summary>
    private bool _pacerMoving = true;
    
    public LeaderboardPaceLineLayer(string sortingLayer, Camera backgroundCamera, float parallaxMultiplier) : base(sortingLayer, parallaxMultiplier) {
        _backgroundCamera = backgroundCamera;
    }

    public override void Cleanup() {
        DoTweenUtil.CleanupTweens(this);
        base.Cleanup();
    }

    public override void Update() {
        if(_pacerSpeed != null && _pacerHeight != null) {
            // Converts world height to a screen point on the game camera, then to a world point on
            // the background camera, so the line matches the pacer as seen in the game view.
            Vector3 screenPosition = zoomableCamera.camera.WorldToScreenPoint(new Vector3(0f, _pacerHeight.value));
            Vector3 clipPosition = _backgroundCamera.ScreenToWorldPoint(screenPosition);

            _paceLineObject.transform.position = new Vector3(0f, clipPosition.y);
              _paceLayer.transform.position = new Vector3(0f, clipPosition.y);

              if(_pacerMoving && _pacerSpeed.value == 0f) {
                  _PausePacer();
              } else if(!_pacerMoving && _pacerSpeed.value > 0f) {
                  _ResumePacer();
              }
        }

        base.Update();
    }

    public void RemovePaceLine() {
        _paceLineObject.SetActive(false);
    }

    public void SetGameModel(GameModel gameModel) {
        // Only the first model is taken; later calls are ignored.
        if (_gameModel == null) {
            _gameModel = gameModel;
            _pacerHeight = gameModel.GetDataModel<DataModelFloat>("PACER_HEIGHT");
            _pacerSpeed = gameModel.GetDataModel<DataModelFloat>("PACER_SPEED");

            // Without a height model no objects are made and Update stays idle.
            if(_pacerHeight == null) {
                return;
            }

            _paceLayer = Singleton<ResourceManager>.instance.InstantiateByName("ENDLESS_RACE_PACER", Vector3.zero, _layerContainer);
            AddGameObject(_paceLayer);
            _paceLayer.transform.localScale = new Vector3(75, 75);
            _pacerMaterial = _paceLayer.GetComponent<SpriteRenderer>().material;
            MaterialUtil.AddMaterial(this, _pacerMaterial);

            _paceLineObject = Singleton<ResourceManager>.instance.InstantiateByName("PACE_LINE_ENDLESS_RACE", Vector3.zero, _layerContainer);
            AddGameObject(_paceLineObject, -1);
            
            GameObject tiles = WBTools.FindChildByName(_paceLineObject, "Tiles");
            GameObject[] tileChildren = WBTools.GetChildGameObjects(tiles);

            foreach(var tile in tileChildren) {
                // Text tiles are left alone; sprite tiles get 70% alpha and sorting order 1.
                if(tile.GetComponent<TextMeshPro>() == null) {
                    var tileRenderer = tile.GetComponent<SpriteRenderer>();
                    Color color = tileRenderer.color;
                    color.a = 0.7f;
                    tileRenderer.color = color;
                    tileRenderer.sortingOrder = 1;
                }
            }
        }
    }

    void _PausePacer() {
        _pacerMoving = false;
        // Eases the effect from its current value down to 0.2 over 1 s.
        DoTweenUtil.AddTween(this, DOTween.To(() => {
            return _pacerEffect;
        }, x => {
            _pacerEffect = x;
        }, 0.2f, 1f).SetEase(Ease.InCubic));
    }

    void _ResumePacer() {
        _pacerMoving = true;
        // Eases the effect back up to 1 over 3 s, slower than the pause.
        DoTweenUtil.AddTween(this, DOTween.To(() => {
            return _pacerEffect;
        }, x => {
            _pacerEffect = x;
        }, 1f, 3f).SetEase(Ease.OutCubic));
    }

    float _GetPacerEffect() {
        return __pacerEffect;
    }

    void _SetPacerEffect(float value) {
        __pacerEffect = value;
        _pacerMaterial.SetFloat("_Effect", __pacerEffect);
    }
}
