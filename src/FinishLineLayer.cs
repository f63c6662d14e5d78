/*
 * Shows a finish line in the background that follows a target height from the game model and fades
 * out from the winner's position when cut. The line's graphics get a shared custom material and
 * partial transparency, and stay hidden until SetGameModel supplies the height and winner-x data
 * models. Each Update converts the gameplay camera's target height into the background camera's
 * world space, then applies the base parallax. Subclasses change the prefab through _GetResource.
 */
using UnityEngine;
using DG.Tweening;

public class FinishLineLayer : BackgroundLayer, IGameModelInjectable {
    private const int _FINISH_LINE_LIMIT = 35;
    private const float _FADE_TIME = 1f;
    private DataModelFloat _finishLineHeight;
    private DataModelFloat _winningPlayerPos;
    private Camera _backgroundCamera;
    protected GameObject _finishLineObject;
    private bool _usingFinishLine;
    private Material _graphicMaterial;

    public FinishLineLayer(string sortingLayer, Camera backgroundCamera, float parallaxMultiplier) : base(sortingLayer, parallaxMultiplier) {
        _backgroundCamera = backgroundCamera;
        // _GetResource is virtual and called from the base constructor, so a subclass override
        // runs before that subclass's constructor body.
        _finishLineObject = Singleton<ResourceManager>.instance.InstantiateByName(_GetResource(), Vector3.zero, _layerContainer);
        WBTools.SetLayerRecursively(_finishLineObject, _layerContainer.layer);
        _graphicMaterial = new Material(Shader.Find("Custom/FinishLine"));
        MaterialUtil.AddMaterial(this, _graphicMaterial);

        GameObject[] graphics = WBTools.GetChildGameObjects(_finishLineObject);
        foreach (GameObject graphic in graphics) {
            // Text children keep their own material and colour; every other child must have a
            // SpriteRenderer.
            if (graphic.GetComponent<TMPro.TextMeshPro>() == null) {
                SpriteRenderer graphicSprite = graphic.GetComponent<SpriteRenderer>();
                graphicSprite.material = _graphicMaterial;
                Color currentColor = graphicSprite.color;
                currentColor.a = .7f;
                graphicSprite.color = currentColor;
            }
        }
        _finishLineObject.SetActive(false);
    }

    public override void Cleanup() {
        MaterialUtil.CleanupMaterials(this);
        DoTweenUtil.CleanupTweens(this);
        base.Cleanup();
    }

    public override void Update() {
        if (_usingFinishLine) {
            float targetHeight = _finishLineHeight.value;
            // Goes through screen space so the line lines up with the gameplay height even though
            // the background camera has a different view.
            Vector3 targetHeightScreenPosition = zoomableCamera.camera.WorldToScreenPoint(new Vector3(0f, targetHeight));
            Vector3 targetHeightBackgroundPosition = _backgroundCamera.ScreenToWorldPoint(targetHeightScreenPosition);
            _finishLineObject.transform.position = new Vector3(0f, targetHeightBackgroundPosition.y);
        }
        // Runs after the world position is set; the base then sets the container's local y for
        // parallax.
        base.Update();
    }

    public virtual void SetGameModel(GameModel gameModel) {
        if (gameModel != null) {
            _finishLineHeight = gameModel.GetDataModel<DataModelFloat>("TARGET_HEIGHT");
            _winningPlayerPos = gameModel.GetDataModel<DataModelFloat>("WINNING_X_POS");
            // A null model leaves the line hidden and Update skipping the height tracking.
            _usingFinishLine = true;
            _finishLineObject.SetActive(true);
        }
    }

    public void RemoveFinishLine() {
        _finishLineObject.SetActive(false);
    }

    public void CutFinishLine() {
        // Needs SetGameModel first. Distances are normalised by the winner's distance from x 35:
        // with the winner at x 15 the weight is 20, so a graphic 10 units away fades over 0.5 s
        // and one 20 away over 1 s.
        float distanceWeightage = Mathf.Abs(_FINISH_LINE_LIMIT - _winningPlayerPos.value);
        GameObject[] graphics = WBTools.GetChildGameObjects(_finishLineObject);
        foreach (GameObject graphic in graphics) {
            float distanceToWinner = Mathf.Abs(graphic.transform.position.x - _winningPlayerPos.value) / (distanceWeightage);
            float time = distanceToWinner * _FADE_TIME;
            // InExpo keeps each graphic nearly opaque until late in its fade.
            DoTweenUtil.AddTween(this, graphic.GetComponent<SpriteRenderer>().DOFade(0f, time).SetEase(Ease.InExpo));
        }
    }

    protected virtual string _GetResource() {
        return "FINISH_LINE";
    }
}
