/*
 * Sets up a computer-controlled game world. _Init builds the floor, links it to the tower and
 * registers the INTRO, GAME, FINISH and BASK state controllers. The GAME controller is built from
 * the AI behaviour and brick list given to the constructor. Fixed updates and injection requests
 * are forwarded to that gameplay controller, and the end of the BASK state finishes the game.
 */
using UnityEngine;

public class AIGameController: AbstractGameController
{
	private AbstractAIBehavior _aiBehavior;
	private string[] _brickSpawnSelection;
	private AIGamePlayController _aiGamePlayController;

	public AIGameController(string id, AbstractAIBehavior aiBehavior, string[] brickSpawnSelection)
		:base(id)
	{
		this._aiBehavior = aiBehavior;
		this._brickSpawnSelection = brickSpawnSelection;
	}

	protected override void _Init()
	{
		this._gameWorldContainer.name = "AI GameWorld " + this._aiBehavior.GetType().ToString();

		var floor = this._floorFactory.CreateFloor(this._brickContainer);
		this._RegisterInitableWorldObject(floor);
		Vector3 point = this._gameWorldContainer.transform.TransformPoint(Vector3.zero);
		// The floor is requested at the container's local origin, converted to world space, on the
		// container's layer.
		this.RequestWorldObject(floor, this._floorFactory.resourceName, point, this._gameWorldContainer.layer, -2);
		this._tower.floor = floor;

		this.AddStateController("INTRO", new GameIntroController());

		this._aiGamePlayController = new AIGamePlayController(this._aiBehavior, this._brickSpawnSelection);
		InjectionUtil.Inject(this, this._aiGamePlayController);
		// Bricks that the gameplay controller asks for go through this controller's world-object
		// request handling.
		this._aiGamePlayController.worldObjectRequest += this._HandleWorldObjectRequest;
		this.AddStateController("GAME", this._aiGamePlayController);

		var finishController = new GameFinishController(true, true, true);
		InjectionUtil.Inject(this, finishController);
		this.AddStateController("FINISH", finishController);

		var baskController = new GameBaskController(true);
		InjectionUtil.Inject(this, baskController);
		baskController.baskFinished += this._HandleGameFinished;
		this.AddStateController("BASK", baskController);
	}

	protected override void _FixedUpdate()
	{
		if(this._currentStateController is AbstractGamePlayController)
		{
			(this._currentStateController as AbstractGamePlayController).FixedUpdate();
		}
	}

	protected override void _Inject(IInjectable injectable)
	{
		// The gameplay controller only exists after _Init, so injection requests that arrive
		// earlier are dropped.
		if(this._aiGamePlayController != null)
		{
			this._aiGamePlayController.Inject(injectable);
		}
	}

	protected override void _HandleBrickSpawned(Brick brick)
	{
		this._OnBrickSpawned(brick);
	}
}
