/*
 * Runs the end-of-round "bask" state, which plays closing effects, frames the camera and reports
 * when it is done. The scene objects arrive through the Set... methods, and Inject passes them on
 * to effects. Enable finds the highest of the tower values carried in BaskStateData, may hide the
 * HUD, and subscribes so that each effect gets its dependencies just before it starts. It then
 * calls the _DoBaskEffect hook, where subclasses queue their effects. Each frame the effect
 * runner, tower and wizard are ticked, and the camera's vertical bounds are eased so the end text
 * sits above the highest tower. Subclasses call _OnBaskFinished to raise baskFinished.
 */
using UnityEngine;
using DG.Tweening;

public abstract class AbstractGameBaskController : AbstractStateController, IInjector, IZoomableCameraInjectable, IWizardInjectable, IGameWorldInjectable, ITowerInjectable, IForegroundLayerInjectable, IFloorFactoryInjectable, IHUDInjectable, IBackgroundsInjectable
{
	protected const float _CAMERA_LERP_SPEED = 1.5f;
	private const float _ROOF_FAILED_OFFSET = -2;
	private const float _WINNER_MESSAGE_TOWER_OFFSET = 10.0f;
	private const float _WINNER_MESSAGE_TOP_OFFSET = 4.0f;
	/// <summary>
	/// Smallest vertical span the camera may show; _UpdateCamera raises the top edge to keep at
	/// least this span.
	/// </summary>
	private const float _MIN_CAMERA_HEIGHT = 41.53846f;

	public event System.Action baskFinished;

	protected EffectRunner _effectRunner;
	protected AbstractHUD _hud;

	private bool _hideHudOnFinish;

	protected float[] _towerValues;

	protected ZoomableCamera _zoomableCamera;
	protected Wizard _wizard;
	protected GameObject _gameWorldContainer;
	protected Tower _tower;
	protected int _foregroundLayer;
	protected FloorFactory _floorFactory;
	protected AbstractBackground[] _backgrounds;
	/// <summary>
	/// Running maximum of the tower values, starting at 0. This class never resets it, so
	/// all-negative values leave it at 0, and a second Enable keeps any larger maximum from before.
	/// </summary>
	protected float _highestTowerValue;

    private bool _hasRoof;

	public AbstractGameBaskController(bool hideHudOnFinish = true, bool hasRoof = true)
	{
		_effectRunner = new EffectRunner();
		_hideHudOnFinish = hideHudOnFinish;
        _hasRoof = hasRoof;
	}

	public override void Enable(string prevStateName, object data = null)
	{
		// Only a BaskStateData payload sets the tower values; any other payload, or null, leaves
		// _towerValues as it was.
		if (data != null && data is BaskStateData)
		{
			_towerValues = (data as BaskStateData).towerValues;

			foreach(float tv in _towerValues)
			{
				if (tv > _highestTowerValue)
					{ _highestTowerValue = tv; }
			}
		}

		if (_hud != null && _hideHudOnFinish == true && Settings.debug.showHudAtEnd == false)
		{
			_hud.Hide(false);
		}

		base.Enable(prevStateName, data);

		// Subscribing before _DoBaskEffect queues anything means every effect passes through
		// Inject before it starts. Disable removes this handler, so Enable and Disable must be
		// called in pairs or effects get injected twice.
		_effectRunner.preStart += _HandlePreStart;

		_DoBaskEffect();
	}

	public override void Disable(string nextStateName)
	{
		if (_effectRunner != null)
		{
			// Clearing drops any queued effects, so none keep running after the state has been
			// left.
			_effectRunner.Clear();
			_effectRunner.preStart -= _HandlePreStart;
		}

		base.Disable(nextStateName);
	}

	public void SetHud(AbstractHUD hud)
	{
		_hud = hud;
	}

	public void SetZoomableCamera(ZoomableCamera zoomableCamera)
	{
		_zoomableCamera = zoomableCamera;
	}

	public void SetFloorFactory(FloorFactory floorFactory)
	{
		_floorFactory = floorFactory;
	}

	public void SetWizard(AbstractWizard wizard)
	{
		_wizard = (Wizard)wizard;
	}

	public void SetGameWorld(GameObject gameWorldContainer)
	{
		_gameWorldContainer = gameWorldContainer;
	}

	public void SetTower(Tower tower)
	{
		_tower = tower;
	}

	public void SetForegroundLayer(int foregroundLayer)
	{
		_foregroundLayer = foregroundLayer;
	}

	public void SetBackgrounds(AbstractBackground[] backgrounds)
	{
		_backgrounds = backgrounds;
	}

	/// <summary>
	/// Hands this controller's references to the injectable for each interface it implements, and
	/// several can match one object. _zoomableCamera must be set before an ICameraInjectable is
	/// injected, and _wizard before an IWizardAnimationControllerInjectable, because both are
	/// dereferenced.
	/// </summary>
	public virtual void Inject(IInjectable injectable)
	{
		if (injectable is ITowerInjectable)
		{
			((ITowerInjectable)injectable).SetTower(_tower);
		}

		if (injectable is ICameraInjectable)
		{
			((ICameraInjectable)injectable).SetCamera(_zoomableCamera.camera);
		}

		if (injectable is IZoomableCameraInjectable)
		{
			((IZoomableCameraInjectable)injectable).SetZoomableCamera(_zoomableCamera);
		}

		if (injectable is IWizardInjectable)
		{
			((IWizardInjectable)injectable).SetWizard(_wizard);
		}

		if (injectable is IWizardAnimationControllerInjectable)
		{
			((IWizardAnimationControllerInjectable)injectable).SetWizardAnimationController(_wizard.animationController);
		}

		if (injectable is IHUDInjectable)
		{
			((IHUDInjectable)injectable).SetHud(_hud);
		}
	}

	public override void UpdateController()
	{
		if (_effectRunner != null)
		{
			_effectRunner.Update();
		}

		if (_tower != null)
		{
			_tower.Update();
		}

		if (_wizard != null)
		{
			_wizard.Update();
		}

		_UpdateCamera();
	}

	/// <summary>
	/// Example: the end text is at y 30, so top is 34. With a floor height of 6 the span is 40,
	/// divided by 0.9 gives 44.44, and the target top is 38.44, which leaves 10% of the span as
	/// headroom. Both edges then move a deltaTime*1.5 fraction toward their targets each frame.
	/// This needs _floorFactory, _zoomableCamera and _wizard to be set.
	/// </summary>
	protected virtual void _UpdateCamera()
	{
		float top = _GetEndTextPos().y + _WINNER_MESSAGE_TOP_OFFSET;

        float desiredSize = top + _floorFactory.height;

        desiredSize /= 0.9f;

        top = desiredSize - _floorFactory.height;

        float newTop = Mathf.Lerp(_zoomableCamera.top, top, Time.deltaTime * _CAMERA_LERP_SPEED);
		float newBottom = Mathf.Lerp(_zoomableCamera.bottom, -_floorFactory.height, Time.deltaTime * _CAMERA_LERP_SPEED);

        float size = newTop - newBottom;
        
        // If the eased span is below the minimum, only the top is moved up; the bottom stays on
        // the floor target.
        if (size < _MIN_CAMERA_HEIGHT)
        {
            newTop = newBottom + _MIN_CAMERA_HEIGHT;
        }

        _zoomableCamera.SetVerticalBounds(newTop,newBottom);
	}

	protected void _OnBaskFinished()
	{
		if (baskFinished != null)
		{
			baskFinished();
		}
	}

	protected virtual void _DoBaskEffect()
	{
	}

	/// <summary>
	/// Calls ShowWinner on both the winner and the loser highlight backgrounds; a null array is
	/// skipped.
	/// </summary>
	protected void _ShowWinnerBackground()
	{
		if (_backgrounds != null)
		{
			foreach (AbstractBackground background in _backgrounds)
			{
				if (background is WinnerHighlightBackground)
				{
					((WinnerHighlightBackground)background).ShowWinner();
				}

				if (background is LoserHighlightBackground)
				{
					((LoserHighlightBackground)background).ShowWinner();
				}
			}
		}
	}

    /// <summary>
    /// The end text sits at x 0 and y = max(highest, 0) + 10, lowered by 2 when the wizard lost and
    /// there is a roof. Example: highest 25 and a loss with a roof gives y 33, while a win gives
    /// 35.
    /// </summary>
    protected Vector3 _GetEndTextPos()
    {
        return new Vector3(0, Mathf.Max(_highestTowerValue, 0) + _WINNER_MESSAGE_TOWER_OFFSET + ((!_wizard.winner && _hasRoof) ? _ROOF_FAILED_OFFSET : 0));
    }

	/// <summary>
	/// Runs just before each effect starts, with this controller acting as the injector.
	/// </summary>
	private void _HandlePreStart( AbstractEffect effect )
	{
		InjectionUtil.InjectEffect( this, effect );
	}
}
