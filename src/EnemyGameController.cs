/*
 * Builds and runs the opponent's side of a match. The wizard HUD, x offset and optional curse
 * spawner come through the setters before _Init, which creates the wizard and registers the INTRO,
 * GAME, FINISH, ROOF and BASK controllers around it. Each frame it copies the source camera's
 * vertical bounds to its own camera and updates the wizard. Each brick spawned by the player's
 * gameplay controller triggers a wizard action animation. Brick-spawning toggles map to the curse
 * spawner's active flag, and _Cleanup detaches the three handlers attached here.
 */
using UnityEngine;

public class EnemyGameController: AbstractGameController, ICurseSpawnerInjectable, IGamePlayControllerInjectable,IZoomableCameraInjectable
{
	public ZoomableCamera sourceCamera;

	private AbstractCurseSpawner _curseSpawner;
	private AbstractWizardHUD _enemyWizardHud;
	private AbstractGamePlayController _playerGameController;
	private EnemyGameBaskController _enemyGameBaskController;

	private float _wizardXOffset;

	public EnemyGameController(string id)
		:base(id)
	{

	}

	protected override void _Init()
	{
		this._gameWorldContainer.name = "GameWorld " + this.id;

		var data = this._gameModel.GetDataModel<DataModelFloat>("HIGHEST_TOWER");

		// The setters are read here, so a spawner, HUD or x offset set after _Init is not used by
		// it.
		if(this._curseSpawner != null)
		{
			this._curseSpawner.castSpell += this._HandleSpellCast;
		}

		this._wizard = new EnemyWizard(this.wizardId, this._backgroundCamera.layer, data, this._gameWorldContainer, this._wizardXOffset);
		this.RequestWorldObject(this._wizard, ResourceName.WIZARD_ + this.wizardId, Vector3.zero, this._foregroundCamera.layer, -2);

		if(this._enemyWizardHud != null)
		{
			this._enemyWizardHud.SetWizard(this._wizard);
			InjectionUtil.Inject(this, this._enemyWizardHud);
			this._enemyWizardHud.Init();
		}

		this.AddStateController("INTRO", new EnemyGameIntroController(this._enemyWizardHud, this._scenery));
		this.AddStateController("GAME", new EnemyGamePlayController(this.wizard, this._curseSpawner, this._enemyWizardHud));
		this.AddStateController("FINISH", new EnemyGameFinishController(this.wizard));
		this.AddStateController("ROOF", new EnemyRoofController(wizard));
		// Kept in a field so that _Cleanup can unhook baskFinished.
		this._enemyGameBaskController = new EnemyGameBaskController(this._wizard, this._enemyWizardHud);
		this._enemyGameBaskController.baskFinished += this._HandleGameFinished;
		this.AddStateController("BASK", this._enemyGameBaskController);
	}

	protected override void _Cleanup()
	{
		if(this._curseSpawner != null)
		{
			this._curseSpawner.castSpell -= this._HandleSpellCast;
			this._curseSpawner.Cleanup();
		}

		if(this._enemyGameBaskController != null)
		{
			this._enemyGameBaskController.baskFinished -= this._HandleGameFinished;
		}

		if(this._playerGameController != null)
		{
			this._playerGameController.spawnBrick -= this._HandlePlayerBrickSpawned;
		}

		base._Cleanup();
	}

	public void SetEnemyWizardHUD(AbstractWizardHUD enemyWizardHud)
	{
		this._enemyWizardHud = enemyWizardHud;
	}

	public void SetWizardXOffset(float wizardXOffset)
	{
		this._wizardXOffset = wizardXOffset;
	}

	public void SetCurseSpawner(AbstractCurseSpawner curseSpawner)
	{
		this._curseSpawner = curseSpawner;
	}

	public void SetZoomableCamera(ZoomableCamera zoomableCamera)
	{
		this.sourceCamera = zoomableCamera;
	}

	/// <summary>
	/// The enemy spawns curses rather than bricks, so both toggles act on the curse spawner and do
	/// nothing without one.
	/// </summary>
	public override void DisableBrickSpawning()
	{
		if(this._curseSpawner != null)
		{
			this._curseSpawner.active = false;
		}
	}

	public override void EnableBrickSpawning()
	{
		if(this._curseSpawner != null)
		{
			this._curseSpawner.active = true;
		}
	}

	public void SetGamePlayController(AbstractGamePlayController gamePlayController)
	{
		this._playerGameController = gamePlayController;
		// This subscription is undone in _Cleanup.
		this._playerGameController.spawnBrick += this._HandlePlayerBrickSpawned;
	}

	protected override void _UpdateController()
	{
		base._UpdateController();

		// sourceCamera is read without a null check, so SetZoomableCamera must run before the
		// first update.
		this.zoomableCamera.SetVerticalBounds(this.sourceCamera.top, this.sourceCamera.bottom);
		this._wizard.Update();
	}

	protected override void _Inject(IInjectable injectable)
	{
		base._Inject(injectable);

		if(injectable is IEnemyWizardHUDInjectable)
		{
			(injectable as IEnemyWizardHUDInjectable).SetWizardHUD(this._enemyWizardHud);
		}
	}

	private void _HandlePlayerBrickSpawned(Brick brick)
	{
		this._wizard.animationController.DoAction(false);
	}
}
