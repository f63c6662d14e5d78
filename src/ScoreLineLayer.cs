/*
 * Draws a horizontal score line in a background layer, placed at the height read from the game
 * model's "TOWER_HEIGHT" float. SetGameModel has to run first: it reads that value, creates the
 * line under the layer container and dims its sprite tiles. After that, Update moves the line
 * every frame. It maps the height from the zoomable camera's world space, through screen space,
 * into the background camera's world space. Until SetGameModel runs, _scoreHeight is null, and
 * Update skips both the line and the base layer update.
 */
using TMPro;
using UnityEngine;

public class ScoreLineLayer : BackgroundLayer, IGameModelInjectable
{
    private DataModelFloat _scoreHeight;

    private Camera _backgroundCamera;

    private GameObject _paceLineObject;

    private GameModel _gameModel;

    public ScoreLineLayer(string sortingLayer, Camera backgroundCamera, float parallaxMultiplier) : base(sortingLayer, parallaxMultiplier)
    {
        _backgroundCamera = backgroundCamera;
    }

    public override void Update()
    {
        if(_scoreHeight != null)
        {
            // Going through screen coordinates puts the line on screen where that height appears
            // in the gameplay camera's view, whatever the background camera's own position and
            // size.
            Vector3 screenPoint = zoomableCamera.camera.WorldToScreenPoint(new Vector3(0, _scoreHeight.value));
            Vector3 backgroundPoint = _backgroundCamera.ScreenToWorldPoint(screenPoint);

            _paceLineObject.transform.position = new Vector3(0, backgroundPoint.y);
            base.Update();
        }
    }

    /// <summary>
    /// Only hides the line. It needs SetGameModel to have run first, because _paceLineObject is
    /// null until then.
    /// </summary>
    public void RemovePaceLine()
    {
        _paceLineObject.SetActive(false);
    }

    public void SetGameModel(GameModel gameModel)
    {
        // Only the first call takes effect, so later calls never replace the model or create a
        // second line.
        if(_gameModel == null)
        {
            _gameModel = gameModel;

            _scoreHeight = gameModel.GetDataModel<DataModelFloat>("TOWER_HEIGHT");

            _paceLineObject = Singleton<ResourceManager>.instance.InstantiateByName("SCORE_LINE_ENDLESS_RACE", Vector3.zero, _layerContainer);
            WBTools.SetLayerRecursively(_paceLineObject, _layerContainer.layer);

            GameObject paceLineTilesGO = WBTools.FindChildByName(_paceLineObject, "Tiles");
            GameObject[] tileGOArray = WBTools.GetChildGameObjects(paceLineTilesGO);

            // Tiles that carry a TextMeshPro keep their look. Every other tile's SpriteRenderer is
            // used without a null check and gets alpha 0.7.
            foreach(GameObject tileGO in tileGOArray)
            {
                //Skip the tile if it has a textmeshpro component
                if(tileGO.GetComponent<TextMeshPro>() == null)
                {
                    SpriteRenderer tileSR = tileGO.GetComponent<SpriteRenderer>();
                    Color c = tileSR.color;
                    c.a = 0.7f;
                    tileSR.color = c;
                }
            }
        }
    }
}
