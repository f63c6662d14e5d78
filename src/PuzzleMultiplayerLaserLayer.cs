/*
 * Draws a laser that spans the full camera width and is driven by every injected
 * MaximumHeightGamePlayRule. Each rule's zap event flashes the beam, and its height event moves
 * it. Each frame, when a camera offset is in use, the rule height minus the offset is projected
 * from the zoomable camera's screen space into this layer's camera to place the laser. AnimateIn
 * sweeps the On graphic in from the right edge to the centre while it grows to screen width. The
 * shared completion handler then collapses it and shows Off.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PuzzleMultiplayerLaserLayer : PuzzleLaserLayer
{
	/// <summary>
	/// Zero, so the offset added in Update currently has no effect.
	/// </summary>
	const float _LASER_Y_OFFSET = 0.0f;

    /// <summary>
    /// Rules whose zapBrick event this layer has subscribed to, kept so that Cleanup can
    /// unsubscribe.
    /// </summary>
    private List<MaximumHeightGamePlayRule> _gamePlayRules;

    public PuzzleMultiplayerLaserLayer(Camera camera, string sortingLayerIn, float parallaxMultiplierIn = 1f)
        : base("PUZZLE_MULTIPLAYER_LASER", camera, sortingLayerIn, parallaxMultiplierIn)
    {
		_gamePlayRules = new List<MaximumHeightGamePlayRule>();

        Vector3 bottomLeft = camera.ViewportToWorldPoint(Vector3.zero);
		Vector3 topRight = camera.ViewportToWorldPoint(new Vector3(1,1,0));

		// The Off graphic is stretched to the viewport's world width. For example, edges at x -9
		// and 9 give a scale of 18.
		_offGraphic.transform.localScale = new Vector3(topRight.x - bottomLeft.x, 1, 1);
		// The On graphic is parked at the right edge with zero width, ready for the AnimateIn
		// sweep.
		_onGraphic.transform.localPosition = new Vector3(topRight.x, 0, 0);
		_onGraphic.transform.localScale = new Vector3(0, 2.5f, 1);

        
    }

    public override void Cleanup()
    {
		foreach (MaximumHeightGamePlayRule gamePlayRule in _gamePlayRules)
		{
			gamePlayRule.zapBrick -= _HandleBrickZapped;
		}
        DoTweenUtil.CleanupTweens(this);
        base.Cleanup();
    }

	public override void SetGamePlayRule(AbstractGamePlayRule gamePlayRule)
	{
		if (gamePlayRule is MaximumHeightGamePlayRule)
		{
			MaximumHeightGamePlayRule maxHightGamePlayRule = (MaximumHeightGamePlayRule)gamePlayRule;
			
			// Every call adds the rule and subscribes again, so injecting the same rule twice
			// subscribes it twice.
			_gamePlayRules.Add(maxHightGamePlayRule);
			maxHightGamePlayRule.zapBrick += _HandleBrickZapped;
			maxHightGamePlayRule.heightUpdated += _HandleMaxHeightUpdated;
			// The most recently injected rule's maxY applies until a heightUpdated event replaces
			// it.
			_laserY = maxHightGamePlayRule.maxY;
		}
	}

    public override void Update()
    {
		base.Update();

        if (_usingCameraOffset)
        {
            // The world height minus the camera offset is converted to screen space by the
            // zoomable camera and back to world space by this layer's camera. This keeps the laser
            // level with the gameplay height even though the layers use different cameras. x is
            // pinned to 0.
            Vector3 screenLocation = zoomableCamera.camera.WorldToScreenPoint(new Vector3(0, _laserY - _cameraOffsetModel.value, 0));
            Vector3 worldLocation = _camera.ScreenToWorldPoint(screenLocation);

            Vector3 pos = _laser.transform.position;
            pos.y = worldLocation.y;
            pos.x = 0;

            _laser.transform.position = pos + Vector3.up * _LASER_Y_OFFSET;
        }
    }

    public override void AnimateIn(bool instant = false)
    {
		// The width is recomputed from the current viewport on every call.
		Vector3 bottomLeft = _camera.ViewportToWorldPoint(Vector3.zero);
		Vector3 topRight = _camera.ViewportToWorldPoint(new Vector3(1,1,0));

		_offGraphic.transform.localScale = new Vector3(topRight.x - bottomLeft.x, 1, 1);
        _onGraphic.transform.localPosition = new Vector3(topRight.x, 0, 0);


		// Resetting before either branch means a repeated AnimateIn starts from the collapsed
		// state.
		_onGraphic.transform.localScale = new Vector3(0, 2.5f, 1);


        if (instant)
        {
            // The instant path jumps straight to the state the completion handler produces: full
            // width, zero height, centred, and Off visible.
            _onGraphic.transform.localScale = new Vector3(topRight.x - bottomLeft.x, 0, 1);
            _onGraphic.transform.localPosition = new Vector3(0, 0, 0);
			_offGraphic.SetActive(true);
        }
        else
        {
            LocalAudioEffect audio = new LocalAudioEffect("SFX_LASER_START");
            audio.Start();

            // Both tweens last 0.3 s. The move's OnComplete runs _HandleInComplete, which shrinks
            // On to zero height over 0.5 s and shows Off.
            DoTweenUtil.AddTween(this, _onGraphic.transform.DOScale(new Vector3(topRight.x - bottomLeft.x, 1, 1), 0.3f));
            DoTweenUtil.AddTween(this, _onGraphic.transform.DOLocalMove(new Vector3(0, 0, 0), 0.3f, false).OnComplete(_HandleInComplete));
        }
    }

    public override void AnimateOut(bool instant = false)
    {
        // Both graphics collapse vertically over 0.3 s while keeping their current widths.
        Vector3 scale = _offGraphic.transform.localScale;
        scale.y = 0;
        
        DoTweenUtil.AddTween(this, _offGraphic.transform.DOScale(scale, 0.3f));
		
        Vector3 onScale = _onGraphic.transform.localScale;
        onScale.y = 0;
		
        DoTweenUtil.AddTween(this, _onGraphic.transform.DOScale(onScale, 0.3f));
    }

	public override void AnimateZap()
	{
		Vector3 scale = _onGraphic.transform.localScale;
        // The beam jumps to height 2 and then tweens to 0 over one second, which gives a flash.
        scale.y = 2;
        _onGraphic.transform.localScale = scale;
		
        DoTweenUtil.AddTween(this, _onGraphic.transform.DOScaleY(0, 1));
	}
	
	
	private void _HandleBrickZapped(Brick brick)
	{
		// Tweens targeting the On GameObject are killed without being completed before the zap
		// flash starts.
		DOTween.Kill(_onGraphic, false);
		AnimateZap();
	}
	
	private void _HandleMaxHeightUpdated(float height)
	{
		// Height events replace _laserY directly; Update picks up the new value on the next frame.
		_laserY = height;
	}
}
