/*
 * Fades in dim highlight sprites at the end of a match to mark the losing side. Cameras and
 * wizards are injected one at a time and kept in arrival order; ShowWinner relies on both lists
 * sharing that order, because a wizard's index picks its camera. ShowWinner runs once. If any
 * enemy wizard won, it places a single wide strip; if exactly one non-enemy wizard won, it frames
 * that player's view with two strips. Each strip tweens from alpha 0 to 0.1 over 1 s.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class LoserHighlightLayer : BackgroundLayer, ICameraInjectable, IWizardInjectable, IWorldIdInjectable
{
    private const float _ALPHA = 0.1f;

    private List<AbstractWizard> _wizards;
    private List<Camera> _gameCameras;
    /// <summary>
    /// Kept so Cleanup can kill fades that are still running.
    /// </summary>
    private List<Tweener> _fadeTweens = new List<Tweener>();
    private Camera _backgroundCamera;
    private int _worldID;
    private bool _showing;

    public LoserHighlightLayer(Camera backgroundCamera, string sortingLayerIn, float parallaxMultiplierIn = 1) : base(sortingLayerIn, parallaxMultiplierIn) {
        _backgroundCamera = backgroundCamera;
        _gameCameras = new List<Camera>();
        _wizards = new List<AbstractWizard>();
    }

    public override void Cleanup() {
        if(_fadeTweens != null) {
            foreach(Tweener tween in _fadeTweens) {
                if(tween != null && tween.IsActive()) {
                    // Killed without completing, so a fade stops at whatever alpha it had reached.
                    tween.Kill(false);
                }
            }
            _fadeTweens.Clear();
            _fadeTweens = null;
        }
        base.Cleanup();
    }

    public void SetCamera(Camera camera) {
        _gameCameras.Add(camera);
    }

    public void SetWizard(AbstractWizard wizard) {
        _wizards.Add(wizard);
    }

    public void SetWorldId(int worldID) {
        _worldID = worldID;
    }

    public void ShowWinner() {
        if(_showing) {
            return;
        }
        _showing = true;

        int winCount = 0;
        int enemyWinCount = 0;
        int winnerIndex = -1;
        // Enemy winners are only counted; for the others the last winning index is kept.
        for(int i = 0; i < _wizards.Count; i ++) {
            AbstractWizard wizard = _wizards[i];
            if(wizard.winner) {
                if(wizard is EnemyWizard) {
                    enemyWinCount ++;
                } else {
                    winnerIndex = i;
                    winCount ++;
                }
            }
        }

        // Enemy wins take priority; two or more non-enemy winners with no enemy winner show
        // nothing.
        if(enemyWinCount > 0) {
            Vector3 middle = _backgroundCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f));
            // The sprite is chosen per world; world 2 loads "LOSER_HIGHLIGHT_2".
            GameObject highlight = Singleton<ResourceManager>.instance.InstantiateByName("LOSER_HIGHLIGHT_" + _worldID);
            AddGameObject(highlight);
            highlight.transform.position = middle;
            Vector3 localPosition = highlight.transform.localPosition;
            // The local position ends up as (60, 0, 0) whatever the centre point converted to.
            localPosition.x = 60f;
            localPosition.y = 0f;
            localPosition.z = 0f;
            // Twice the orthographic size is the camera's full visible height, so the strip spans
            // the screen vertically.
            highlight.transform.localScale = new Vector3(10f, _backgroundCamera.orthographicSize * 2f);
            highlight.transform.localPosition = localPosition;
            SpriteRenderer highlightRenderer = highlight.GetComponent<SpriteRenderer>();
            highlightRenderer.color = new Color(1f, 1f, 1f, 0f);
            _fadeTweens.Add(highlightRenderer.DOFade(_ALPHA, 1f));
        } else if(winCount == 1 && winnerIndex != -1) {
            // Takes the bottom centre of the winner's viewport and carries it through screen space
            // into the background camera's world.
            Vector3 winnerPosition = _gameCameras[winnerIndex].ViewportToScreenPoint(new Vector3(0.5f, 0f));
            Vector3 clipWinnerPosition = _backgroundCamera.ScreenToWorldPoint(winnerPosition);
            Vector3 localPosition;
            
            GameObject leftHighlight = Singleton<ResourceManager>.instance.InstantiateByName("LOSER_HIGHLIGHT_" + _worldID);
            AddGameObject(leftHighlight);
            leftHighlight.transform.position = clipWinnerPosition;
            localPosition = leftHighlight.transform.localPosition;
            // The strips sit 8 units to either side of that point, with local y and z reset to 0.
            localPosition.x -= 8f;
            localPosition.y = 0f;
            localPosition.z = 0f;
            leftHighlight.transform.localScale = new Vector3(5f, _backgroundCamera.orthographicSize * 2f);
            leftHighlight.transform.localPosition = localPosition;
            SpriteRenderer leftHighlightRenderer = leftHighlight.GetComponent<SpriteRenderer>();
            leftHighlightRenderer.color = new Color(1f, 1f, 1f, 0f);
            _fadeTweens.Add(leftHighlightRenderer.DOFade(_ALPHA, 1f));

            GameObject rightHighlight = Singleton<ResourceManager>.instance.InstantiateByName("LOSER_HIGHLIGHT_" + _worldID);
            AddGameObject(rightHighlight);
            rightHighlight.transform.position = clipWinnerPosition;
            localPosition = rightHighlight.transform.localPosition;
            localPosition.x += 8f;
            localPosition.y = 0f;
            localPosition.z = 0f;
            // Negative x scale mirrors the right strip so it faces the left one.
            rightHighlight.transform.localScale = new Vector3(-5f, _backgroundCamera.orthographicSize * 2f);
            rightHighlight.transform.localPosition = localPosition;
            SpriteRenderer rightHighlightRenderer = rightHighlight.GetComponent<SpriteRenderer>();
            rightHighlightRenderer.color = new Color(1f, 1f, 1f, 0f);
            _fadeTweens.Add(rightHighlightRenderer.DOFade(_ALPHA, 1f));
        }
    }


}
