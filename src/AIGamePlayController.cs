/*
 * Runs one AI-played round. Enable builds a fresh ordered brick picker and brick control and hands
 * the control to the AI behaviour, then StartGame spawns the first brick. Each spawn requests a
 * world object, and when that brick reports init it becomes the current brick, shared with the
 * control, the AI and the guide. A brick's turn ends in one of two ways. If it collides, it is
 * made physical and added to the tower. If it falls below the camera's bottom edge, it is removed.
 * Both paths spawn the next brick.
 */
using UnityEngine;

public class AIGamePlayController: AbstractGamePlayController, ITowerPartRemoveCheckerInjectable, IWizardInjectable
{
	private AbstractAIBehavior _aiBehavior;
	private string[] _brickSpawnSelection;
	private IBrickPicker _brickNamePicker;
	private BrickControl _brickControl;
    private Brick _requestedBrick;
    private TowerPartRemoveChecker _towerPartRemoveChecker;
	protected Wizard _wizard;
	protected WizardHUD _wizardHUD;

	public AIGamePlayController(AbstractAIBehavior aiBehavior, string[] brickSpawnSelection)
		:base(true)
	{
		this._aiBehavior = aiBehavior;
		this._brickSpawnSelection = brickSpawnSelection;
	}

	public override void Enable(string prevStateName, object data = null)
	{
		this._brickNamePicker = new OrderedBrickPicker(this._brickSpawnSelection, 200);
		this._brickControl = new BrickControl(this._gameModel.GetDataModel<DataModelFloat>("DROP_SPEED"), 7f, false);
		this._aiBehavior.Init(this._brickControl);
        // The remove checker comes from SetTowerPartRemoveChecker, so that injection must happen
        // before Enable for the tower to receive it.
        this._tower.towerPartRemoveChecker = this._towerPartRemoveChecker;
		
        base.Enable(prevStateName, data);
	}

	public override void Disable(string nextStateName)
	{
		this._aiBehavior.Cleanup();
		this._aiBehavior = null;

		if(this._currentBrick != null)
		{
			this._currentBrick.collisionEnter -= this._HandleBrickCollision;
		}

		base.Disable(nextStateName);
	}

	public override void StartGame()
	{
		base.StartGame();
		this._SpawnBrick();
	}

	public override void FixedUpdate()
	{
		this._tower.FixedUpdate();
	}

	public void SetTowerPartRemoveChecker(TowerPartRemoveChecker towerPartRemoveChecker)
	{
		this._towerPartRemoveChecker = towerPartRemoveChecker;
	}

	public void SetWizard(AbstractWizard wizard)
	{
		this._wizard = (wizard as Wizard);
	}

	protected override void _Update()
	{
		this._aiBehavior.Update();
		this._brickControl.Update();

		if(this._currentBrick != null)
		{
			float towerBottom = this._towerCamera.bottom;

			// A brick whose top is below the camera bottom has missed the tower. It is unhooked
			// before removal so that a late collision cannot add it.
			if(this._currentBrick.top < towerBottom)
			{
				this._currentBrick.collisionEnter -= this._HandleBrickCollision;
				this._currentBrick.Remove(false);
				this._SpawnBrick();
			}
		}

		// Copies the tower's live brick count and height into the game data every frame.
		this._gameData.brickCount.value = this._tower.brickCount;
		this._gameData.towerHeight.value = this._tower.height;
	}

	private void _SpawnBrick()
	{
		float y = this.GetBrickSpawnHeight();
		var brickName = this._brickNamePicker.ChooseBrick();
		var point = new Vector3(0f, y);
		// A null or empty name from the picker requests no brick, which ends the spawn chain.
		if(!string.IsNullOrEmpty(brickName))
		{
			this._requestedBrick = new Brick(brickName, this._brickContainer);
			this._requestedBrick.init += this._HandleBrickInitialized;
			Vector3 worldPoint = this._gameWorldContainer.transform.TransformPoint(point);
			this._OnWorldObjectRequest(this._requestedBrick, brickName, worldPoint, this._brickContainer.layer, -1);
		}
	}

	/// <summary>
	/// _brickControl is created in Enable, so injectables handled before that receive null.
	/// </summary>
	protected override void _Inject(IInjectable injectable)
	{
		//Add brick control:
		if(injectable is IBrickControlInjectable)
		{
			(injectable as IBrickControlInjectable).SetBrickControl(this._brickControl);
		}
	}

	private void _HandleBrickCollision(Brick brick, Collision2D collision)
	{
		// Unsubscribing first stops later contacts of the same brick from adding it to the tower
		// again or spawning extra bricks.
		brick.collisionEnter -= this._HandleBrickCollision;
		brick.SetTag("undefined");
		brick.MakePhysical();

		this._tower.AddTowerPart(brick);

		this._SpawnBrick();
	}

	private void _HandleBrickInitialized(WorldObject worldObject)
	{
		worldObject.init -= this._HandleBrickInitialized;

		// Only the latest request becomes current, so an init from an earlier, replaced request is
		// ignored.
		if(worldObject == this._requestedBrick)
		{
			this._currentBrick = this._requestedBrick;
			this._requestedBrick = null;
			this._currentBrick.gameWorldTransform = this._brickContainer.transform;
			this._currentBrick.SetTag("currentBrick");
			this._currentBrick.collisionEnter += this._HandleBrickCollision;
			this._brickControl.SetBrick(this._currentBrick);
			this._aiBehavior.SetCurrentBrick(this._currentBrick);
			this._brickGuide.SetBrick(this._currentBrick);
		}
	}

	private void _HandleBrickLost(TowerPart towerPart, bool countBrickLost = true)
	{
		towerPart.SetTag("undefined");

		// When countBrickLost is false, the part only loses its tag and nothing is counted or
		// reported.
		if(countBrickLost)
		{
			this._gameData.bricksDropped.value++;

			if(towerPart is Brick)
			{
				this._OnLoseBrick(towerPart as Brick);
			}
		}
	}

	private void _HandleBrickSplash(TowerPart towerPart)
	{
		if(towerPart is Brick)
		{
			this._OnBrickSplash(towerPart as Brick);
		}
	}

	private void _HandleBrickRotated(Brick brick, float amount)
	{
		this._OnRotateBrick(brick, amount);
	}
}
