/*
 * Builds the puzzle wizard's HUD layer: a bricks view for the brick picker and a beam overlay in a
 * fixed lane of the game world. The game world, background camera, layer, floor offset and brick
 * pack all arrive through injection setters. Init reads them, so they must be set before Init is
 * called. Update keeps the beam as tall as the background camera's view and centered on it. Show
 * widens the beam from zero to 0.5 on x. Cleanup kills tweens registered under this object.
 */
using DG.Tweening;
using UnityEngine;

public class PuzzleWizardHUD : AbstractWizardHUD, IGameWorldInjectable, ITowerBackgroundCameraInjectable, IBackgroundLayerInjectable, ITowerCameraInjectable, IBrickPackInjectable
{
	//--------------------------------------------------------------------------------
	private WizardPuzzleBricksView 		_bricksView;
	private IBrickPicker				_brickPicker;
	
	private GameModel					_gameModel;
	
	//--------------------------------------------------------------------------------	
	private GameObject					_gameWorld;

	private Camera						_camera;
	
	private int							_backgroundLayer;
	private float						_floorOffset;

	private const float					_BEAM_LANE_X = 11; //the lane in which the beam should be shown

	private GameObject					_beam;
	private string						_brickPack;
	
	//--------------------------------------------------------------------------------
	public PuzzleWizardHUD (IBrickPicker brickPicker, GameModel gameModel)
	{
		_gameModel = gameModel;
		
		_brickPicker = brickPicker;
	}
	
	//--------------------------------------------------------------------------------
	public override void Init()
	{
		// The brick pack and floor offset are read here once. A later SetBrickPack call does not
		// reach this view.
		_bricksView = new WizardPuzzleBricksView(_gameWorld, _brickPicker, _brickPack, 
		                                         _gameModel.GetDataModel<DataModelInt>("BRICK_LEFT"), _floorOffset);

		_beam = Singleton<ResourceManager>.instance.InstantiateByName ("BEAM_LANE_OVERLAY_1", new Vector3 (_BEAM_LANE_X, 0, 0), _gameWorld);
		// Zero scale keeps the beam invisible until Show widens x. Update changes only y.
		_beam.transform.localScale = Vector3.zero;
		WBTools.SetLayerRecursively (_beam, _backgroundLayer, WBTools.LayerType.ANY);

		// Runs once so the beam's height and position match the camera before the first frame.
		Update();
	}
	
	//--------------------------------------------------------------------------------
	public override void Cleanup()	
	{
		DoTweenUtil.CleanupTweens (this);

		base.Cleanup ();
	}

	//--------------------------------------------------------------------------------
	public override void Update()
	{
		if(_bricksView != null)
		{
			_bricksView.Update();
		}

		if (_beam != null && _camera != null) 
		{
			//set beam Y scale to the vertical height of the camera
			Vector3 camMin = _camera.ViewportToWorldPoint(new Vector3 (0, 0, 0));
			Vector3 camMax = _camera.ViewportToWorldPoint(new Vector3 (1, 1, 0));
			Vector3 scale = _beam.transform.localScale;

			// The view height is scaled by 26/32. For example, a view 32 units tall gives a y
			// scale of 26.
			scale.y = (camMax.y - camMin.y) * 26f / 32f;

			_beam.transform.localScale = scale;

			Vector3 pos = _beam.transform.position;
			// The beam follows the camera vertically, while x stays in the lane set at Init.
			pos.y = _camera.transform.position.y;
			_beam.transform.position = pos;
		}
	}

	//--------------------------------------------------------------------------------
	public override void Show (bool instant)
	{
		// Depends on Init having run, since _bricksView and _beam are created there.
		_bricksView.Show(instant);

		if (!instant) 
		{
			// The tween is registered under this object so Cleanup can kill it.
			DoTweenUtil.AddTween (this, _beam.transform.DOScaleX (.5f, 1f));
		} 
		else 
		{
			Vector3 scale = _beam.transform.localScale;
			scale.x = .5f;
			_beam.transform.localScale = scale;
		}
	}

	public void SetBrickPack (string brickPack)
	{
		_brickPack = brickPack;
	}
	
	//--------------------------------------------------------------------------------
	public void SetTowerBackgroundCamera(MirrorCamera camera)
	{
		// Keeps only the Unity camera inside the MirrorCamera.
		_camera = camera.camera;
	}
	
	//--------------------------------------------------------------------------------
	public void SetBackgroundLayer(int backgroundLayer)
	{
		_backgroundLayer = backgroundLayer;
	}
	
	//--------------------------------------------------------------------------------
	public void SetGameWorld(GameObject gameWorld)
	{
		_gameWorld = gameWorld;
	}
	
	//--------------------------------------------------------------------------------
	public void SetTowerCamera(AbstractTowerCamera towerCamera)
	{
		// Only minBottom is kept, for Init to pass to the bricks view as the floor offset.
		_floorOffset = towerCamera.minBottom;
	}
}
