/*
 * Shows a personal-best pace line with a countdown. SetGameModel reads TARGET_HEIGHT and TIME_LEFT
 * once and records the starting time. Update moves the line up as time runs out, mapping the
 * height from the game camera into the background camera's space.
 */
using UnityEngine;
using TMPro;

public class PaceLineLayer : BackgroundLayer, IGameModelInjectable
{
    private const int _FINISH_LINE_LIMIT = 35;
    private const float _FADE_TIME = 1f;
    private const float _PACE_LINE_ADJUSTMENT_TIME = 0.5f;

    private DataModelFloat _targetHeight;    
    private DataModelFloat _timeLeft;
    private float _targetTime;

    private Camera _backgroundCamera;
    private GameObject _paceLineObject;
    private TextMeshPro _text;
    private GameModel _gameModel;

    public PaceLineLayer(string sortingLayer, Camera backgroundCamera, float parallaxMultiplier) : base(sortingLayer, parallaxMultiplier) {
        _backgroundCamera = backgroundCamera;
    }

    public override void Update () {
        if(_targetHeight != null && _timeLeft != null) {
            float timeLeft = _timeLeft.value;
            // Clamped so an overrun keeps the line at the target height and the label at zero.
            if(timeLeft < 0) {
                timeLeft = 0;
            }

            float height = _targetHeight.value;
            // The fraction of the starting time used so far: a 60 s start with 45 s left gives
            // 0.25, which puts the line at a quarter of the target height.
            float progress = (_targetTime - timeLeft) / _targetTime;

            _text.text = TimeUtil.FormatTime(timeLeft, true);

            Vector3 screenPosition = zoomableCamera.camera.WorldToScreenPoint(new Vector3(0f, height * progress));
            Vector3 clipPosition = _backgroundCamera.ScreenToWorldPoint(screenPosition);
            _paceLineObject.transform.position = new Vector3(0f, clipPosition.y);

            // Sits inside the check, so the base layer update only runs once both models exist.
            base.Update();
        }
    }

    public void RemovePaceLine() {
        _paceLineObject.SetActive(false);
    }

    public void SetGameModel(GameModel gameModel) {
        if (_gameModel == null) {
            _gameModel = gameModel;
            _targetHeight = gameModel.GetDataModel<DataModelFloat>("TARGET_HEIGHT");
            _timeLeft = gameModel.GetDataModel<DataModelFloat>("TIME_LEFT");

            // A missing TIME_LEFT creates nothing; a missing TARGET_HEIGHT still creates the line,
            // but Update stays idle.
            if(_timeLeft == null) {
                return;
            }

            // The starting time is fixed on the first model set and is the basis for progress.
            _targetTime = _timeLeft.value;

            _paceLineObject = Singleton<ResourceManager>.instance.InstantiateByName("PACE_LINE_PERSONAL_BEST", Vector3.zero, _layerContainer);
            _text = WBTools.FindChildByName(_paceLineObject, "Graphic/TextLeft").GetComponent<TextMeshPro>();
            WBTools.SetLayerRecursively(_paceLineObject, _layerContainer.layer, WBTools.LayerType.ANY);
            
            GameObject tiles = WBTools.FindChildByName(_paceLineObject, "Tiles");
            GameObject[] tileChildren = WBTools.GetChildGameObjects(tiles);

            foreach(var tile in tileChildren) {
                if(tile.GetComponent<TextMeshPro>() == null) {
                    var tileRenderer = tile.GetComponent<SpriteRenderer>();
                    Color color = tileRenderer.color;
                    color.a = 0.7f;
                    tileRenderer.color = color;
                }
            }
        }
    }
}
