/*
 * After ShowWinner, waits half a second and then puts a fading highlight sprite under each winning
 * non-enemy wizard. Cameras and wizards arrive through SetCamera and SetWizard, which append to
 * lists read by matching index, so wizard i must belong to camera i and both must be injected in
 * the same order. The delay timer is advanced only by this layer's Update, and Cleanup kills the
 * fade and detaches the timer.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class WinnerHighlightLayer : BackgroundLayer, ICameraInjectable, IWizardInjectable, IWorldIdInjectable
{
    private const float _WINNER_HIGHLIGHT_DELAY = 0.5f;

    //======================================================================

    private Timer _timer;

    private List<Camera> _gameCameras;
    private List<AbstractWizard> _wizards;
    private Camera _backgroundCamera;
    private int _worldID;
    /// <summary>
    /// Set by the first ShowWinner and never cleared in this class, so later calls do nothing.
    /// </summary>
    private bool _showing;
    /// <summary>
    /// Holds only the most recently started fade, since each winner's tween overwrites the previous
    /// one.
    /// </summary>
    private Tweener _fadeTween;

    //======================================================================

    public WinnerHighlightLayer(Camera backgroundCamera, string sortingLayerIn, float parallaxMultiplierIn = 1) : base(sortingLayerIn, parallaxMultiplierIn)
    {
        _backgroundCamera = backgroundCamera;

        _gameCameras = new List<Camera>();
        _wizards = new List<AbstractWizard>();
    }

    //======================================================================

    public override void Cleanup()
    {
        if (_fadeTween != null && _fadeTween.IsActive())
        {
            _fadeTween.Kill();
        }

        _fadeTween = null;

        if (_timer != null)
        {
            _timer.complete -= _HandleTimerComplete;
            _timer = null;
        }

        base.Cleanup();
    }

    public void SetCamera(Camera camera)
    {
        _gameCameras.Add(camera);
    }

    public void SetWizard(AbstractWizard wizard)
    {
        _wizards.Add(wizard);
    }

    public void SetWorldId(int worldID)
    {
        _worldID = worldID;
    }

    public override void Update()
    {
        base.Update();

        if (_timer != null)
        {
            _timer.Update();
        }
    }

    public void ShowWinner()
    {
        if (_showing)
        {
            return;
        }

        _showing = true;
        
        _timer = new Timer(_WINNER_HIGHLIGHT_DELAY, false);
        _timer.complete += _HandleTimerComplete;
    }

    //======================================================================
    
    private void _HandleTimerComplete(Timer obj)
    {
        // Unsubscribing and dropping the timer stops Update from ticking it again.
        _timer.complete -= _HandleTimerComplete;
        _timer = null;

        var winnerIndexes = new List<int>();

        for (var i = 0; i < _wizards.Count; i++)
        {
            var wizard = _wizards[i];
            // Enemy wizards never get a highlight, even when flagged as winners.
            if (wizard.winner && !(wizard is EnemyWizard))
            {
                winnerIndexes.Add(i);
            }
        }

        for (var i = 0; i < winnerIndexes.Count; i++)
        {
            // Viewport (0.5, 0) is the bottom-centre of that wizard's camera; it is mapped through
            // screen space into the background camera's world.
            var screenPoint = _gameCameras[winnerIndexes[i]].ViewportToScreenPoint(new Vector3(0.5f, 0f));
            var worldPoint = _backgroundCamera.ScreenToWorldPoint(screenPoint);
            // The prefab name is built from the world id, e.g. world 2 gives WINNER_HIGHLIGHT_2.
            var container = Singleton<ResourceManager>.instance.InstantiateByName("WINNER_HIGHLIGHT_" + _worldID);
            AddGameObject(container, -1);
            // Y scale is twice the background camera's orthographic size, its visible height in
            // world units, e.g. size 5 gives 10.
            container.transform.localScale = new Vector3(1.5f, _backgroundCamera.orthographicSize * 2f);
            container.transform.position = worldPoint;
            var renderer = container.GetComponent<SpriteRenderer>();
            // Starts fully transparent; the tween below fades it in over one second to about 0.59
            // alpha in world 0, 0.51 in world 1 and full opacity elsewhere.
            renderer.color = new Color(1f, 1f, 1f, 0f);
            if (_worldID == 0)
            {
                _fadeTween = renderer.DOFade(151f/255f, 1f);
            }
            else if (_worldID == 1)
            {
                _fadeTween = renderer.DOFade(130f/255f, 1f);
            }
            else
            {
                _fadeTween = renderer.DOFade(1f, 1f);
            }
            
            // Only x is kept from the projected point; y and z are reset to zero relative to the
            // parent.
            var localPosition = container.transform.localPosition;
            localPosition.y = 0;
            localPosition.z = 0;
            container.transform.localPosition = localPosition;
        }
    }
}
