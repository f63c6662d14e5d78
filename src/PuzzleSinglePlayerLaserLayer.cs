/*
 * Draws a single-player laser at a fixed x. It has a pillar anchored to the bottom of the screen
 * and a ball graphic. Each frame the rule's laser height plus a small offset is mapped from the
 * zoomable camera into this layer's camera. The ball wobbles while a decaying amount stays above
 * zero, and its texture scrolls with time. A brick placement reported by the injected gameplay
 * controller flashes the beam and restarts the wobble.
 */
using UnityEngine;
using DG.Tweening;

class PuzzleSinglePlayerLaserLayer : PuzzleLaserLayer, IGamePlayControllerInjectable
{
	/// <summary>
	/// World x shared by the laser and the pillar.
	/// </summary>
	const float _POSITION_X = 9;
	const float _LASER_Y_OFFSET = 0.2f;
	
	private AbstractGamePlayController _gamePlayController;
	
	private GameObject _ballGraphic;
	private Material _ballMaterial;

	/// <summary>
	/// Wobble amplitude. It is set to 1 by the animated intro and by each placed brick, and decays
	/// to 0 in about 0.7 s.
	/// </summary>
	private float _wobbleScale = 0;

	public PuzzleSinglePlayerLaserLayer(Camera camera, string sortingLayerIn, float parallaxMultiplierIn = 1f)
		: base("PUZZLE_LASER", camera, sortingLayerIn, parallaxMultiplierIn)
	{
		_ballGraphic = WBTools.FindChildByName(_laser, "Ball");
		_ballMaterial = WBTools.FindChildByName(_laser, "Ball/Sphere").GetComponent<Renderer>().material;
		MaterialUtil.AddMaterial(this, _ballMaterial);

		// The collapsed starting state for AnimateIn.
		_onGraphic.transform.localPosition = new Vector3(-2, 0, 0);
		_onGraphic.transform.localScale = new Vector3(0, 2.5f, 1);


		Vector3 bottomLeft = camera.ViewportToWorldPoint(new Vector3(0,0,0));
		GameObject _laserPilar = Singleton<ResourceManager>.instance.InstantiateByName("PUZZLE_LASER_PILAR", Vector3.zero, _layerContainer);
		
		
		Vector3 pilarPosition = _laserPilar.transform.position;
		// The pillar's position is put on the camera's bottom edge at the fixed x.
		pilarPosition.y = bottomLeft.y;
		pilarPosition.x = _POSITION_X;
		_laserPilar.transform.position = pilarPosition;
		
		AddGameObject(_laserPilar);

	}
	
	public override void Cleanup()
	{
		if (_onGraphic != null)
		{
			// The tweens here target the transform, so killing by the transform stops them.
			DOTween.Kill(_onGraphic.transform, false);
		}
		
		if(_gamePlayController != null)
		{
			_gamePlayController.placeBrick -= _HandleBrickPlaced;
		}
		MaterialUtil.CleanupMaterials(this);

		base.Cleanup();
	}

	public void SetGamePlayController(AbstractGamePlayController gamePlayController)
    {
        // Only the first controller is bound; later calls are ignored.
        if (_gamePlayController == null)
        {
			_gamePlayController = gamePlayController;
			_gamePlayController.placeBrick += _HandleBrickPlaced;
        }
    }
	
	public override void AnimateIn(bool instant = false)
	{
        if (instant)
        {
            // Fixed values (width 50, x -27) match the end of the animated path after the
            // completion handler has zeroed the height.
            _onGraphic.transform.localScale = new Vector3(50, 0, 1);
            _onGraphic.transform.localPosition = new Vector3(-27, 0, 0);
			_offGraphic.SetActive(true);
        }
        else
        {
            AudioEffect snapAudio = new AudioEffect("SFX_LASER_START");
			
            snapAudio.Start();

			// These tweens are not registered with DoTweenUtil; Cleanup stops them through
			// DOTween.Kill on the transform.
			_onGraphic.transform.DOScale(new Vector3(50, 1, 1), 0.3f);
			_onGraphic.transform.DOLocalMove(new Vector3(-27, 0, 0), 0.3f, false).OnComplete(_HandleInComplete);
            _wobbleScale = 1;
        }
	}
	
	public override void Update()
	{
		base.Update();
		
		// The laser height plus 0.2 is projected through the zoomable camera and back through this
		// layer's camera. x stays fixed at 9.
		Vector3 screenLocation = zoomableCamera.camera.WorldToScreenPoint(new Vector3(0, _laserY + _LASER_Y_OFFSET, 0));
		Vector3 worldLocation = _camera.ScreenToWorldPoint(screenLocation);

		Vector3 pos = _laser.transform.position;
		pos.y = worldLocation.y;
		pos.x = _POSITION_X;
		
		_laser.transform.position = pos;
				
        if (_wobbleScale > 0)
        {
		    // Different frequencies (30 and 25 rad/s) make the ball squash unevenly, by at most
		    // ±5% per axis at amplitude 1.
		    float x = Mathf.Sin(Time.time * 30) * _wobbleScale;
		    float y = Mathf.Sin(Time.time * 25) * _wobbleScale;
		    _ballGraphic.transform.localScale = new Vector3(1 + x * 0.05f, 1 + y * 0.05f, 1);
		    // The amplitude decays at 1/0.7 per second, so it falls from 1 to 0 in 0.7 s. The
		    // clamp keeps it from going negative.
		    _wobbleScale -= Time.deltaTime * (1 / 0.7f);
            _wobbleScale = Mathf.Max(_wobbleScale, 0);
        }
        else
        {
            _ballGraphic.transform.localScale = new Vector3(1, 1, 1);
        }
		
		// The texture offset advances one unit every 7 seconds of game time.
		_ballMaterial.mainTextureOffset = new Vector2(Time.time / 7, 0);
	}
	
	
	private void _HandleBrickPlaced(Brick brick)
	{
		// Any running intro or earlier flash is stopped before the new flash starts.
		DOTween.Kill(_onGraphic.transform);

        Vector3 scale = _onGraphic.transform.localScale;
        scale.y = 2;
        _onGraphic.transform.localScale = scale;
		
        _onGraphic.transform.DOScaleY(0, 1);
        
        _wobbleScale = 1;
	}
}
