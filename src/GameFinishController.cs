/*
 * Finish state for a round. Enable may hide the wizard and shows the finish message when health is
 * 0 or showing it is forced. It can petrify every brick, each after a delay that grows with
 * height, and may hide the HUD. Update ticks the camera, tower, wizard, rule and brick effects,
 * and keeps the message above the tower. Disable triggers the message's exit animation.
 */
using UnityEngine;

public class GameFinishController : AbstractStateController, ITowerInjectable, ITowerCameraInjectable, IHUDInjectable, IForegroundLayerInjectable, IGameWorldInjectable, IWizardInjectable, IBrickEffectContainerInjectable, IFinishMessageResourceIdInjectable, IWorldIdInjectable, IHealthModelInjectable, IGamePlayRuleInjectable
{
    private const float _FINISH_MESSAGE_Y_OFFSET = 10f;

	public bool hideHudOnFinish { get; protected set; }

    protected string _finishMessageResourceId;
	protected AbstractTowerCamera _towerCamera;
	protected Tower _tower;
	protected AbstractHUD _hud;

	private Wizard _wizard;
	private BrickEffectContainer _brickEffectContainer;
	private int _foregroundLayer;
	private GameObject _gameWorldContainer;
	protected GameObject _finishMessage;
	protected bool _hideWizardOnFinish;
	protected bool _petrifyOnFinish;
	private int _worldID;
	private DataModelInt _healthModel;
    protected bool _forceFinishMessage;

    protected bool _enabled;

	private AbstractGamePlayRule _gamePlayRule;

	public GameFinishController(bool hideWizardOnFinish = true, bool petrifyOnFinish = true, bool hideHudOnFinishIn = true)
	{
		_hideWizardOnFinish = hideWizardOnFinish;
		_petrifyOnFinish = petrifyOnFinish;

		hideHudOnFinish = hideHudOnFinishIn;
	}

	public override void Enable(string prevStateName, object data = null)
	{
		_HideWizard();
		_ShowFinishMessage();

		if (_petrifyOnFinish)
		{
			// Only Brick parts are petrified; other tower parts are left as they are.
			foreach (TowerPart part in _tower.towerParts)
			{
				if (part is Brick)
				{
					Brick brick = (Brick)part;

					PetrifyBrickModifier mod = new PetrifyBrickModifier(true, true);
                    mod.SetWorldId(_worldID);

					// The delay is a random 0.05–0.1 s plus y/40, so a brick at y 20 starts after
					// 0.55–0.6 s and higher bricks start later.
					brick.ApplyModifier(new DelayedModifier(mod, Random.Range(0.05f, 0.1f) + (part.y / 40f)));
				}
			}
		}

		if (_hud != null && hideHudOnFinish == true && Settings.debug.showHudAtEnd == false)
		{
			_hud.Hide(false);
		}

        _enabled = true;
	}

	public override void Disable(string nextStateName)
	{
		base.Disable(nextStateName);

        _enabled = false;

		// _finishMessage is not cleared here, so a later Enable will not create another one. An
		// Animator must exist in its children.
		if (_finishMessage != null)
		{
			Animator animator = _finishMessage.GetComponentInChildren<Animator>();

			animator.SetTrigger("moveOut");
		}
	}

	public void SetGamePlayRule( AbstractGamePlayRule gamePlayRule )
	{
		_gamePlayRule = gamePlayRule;
	}

	public void SetTower(Tower tower)
	{
		_tower = tower;
	}

	public void SetTowerCamera(AbstractTowerCamera towerCamera)
	{
		_towerCamera = towerCamera;
	}

	public void SetHud(AbstractHUD hud)
	{
		_hud = hud;
	}

	public void SetForegroundLayer(int foregroundLayer)
	{
		_foregroundLayer = foregroundLayer;
	}

	public void SetGameWorld(GameObject gameWorldContainer)
	{
		_gameWorldContainer = gameWorldContainer;
	}

	public void SetWizard(AbstractWizard wizard)
	{
		_wizard = (Wizard)wizard;
	}

    public void SetFinishMessageResourceId(string finishMessageResourceId)
    {
        _finishMessageResourceId = finishMessageResourceId;
    }

	public void SetBrickEffectContainer(BrickEffectContainer brickEffectContainer)
	{
		_brickEffectContainer = brickEffectContainer;
	}

	public override void UpdateController()
	{
		_towerCamera.Update();
		_tower.Update();

		if (_wizard != null)
		{
			_wizard.Update();
		}

		if (_gamePlayRule != null)
		{
			_gamePlayRule.Update();
		}

		if (_brickEffectContainer != null)
		{
			_brickEffectContainer.Update();
		}

		if (_finishMessage != null)
		{
			// The message follows the tower, 10 units above its current height.
			_finishMessage.transform.localPosition = new Vector3(0, _tower.height + _FINISH_MESSAGE_Y_OFFSET);
		}
	}

	public void SetWorldId(int worldID)
	{
		_worldID = worldID;
	}

	public void SetHealthModel(DataModelInt healthModel)
	{
		_healthModel = healthModel;
	}

	protected void _HideWizard()
	{
		if (_hideWizardOnFinish && _wizard != null)
		{
			_wizard.Disappear(false);
		}
	}

	protected void _ShowFinishMessage()
	{
		if (_finishMessage == null && _finishMessageResourceId != null)
		{
			// only show if no health left or if forced
			if(_healthModel != null && _healthModel.value == 0 || _forceFinishMessage)
			{
				_finishMessage = Singleton<ResourceManager>.instance.InstantiateByName(_finishMessageResourceId, new Vector3(0, _tower.height + _FINISH_MESSAGE_Y_OFFSET), _gameWorldContainer);

				WBTools.SetLayerRecursively(_finishMessage, _foregroundLayer);
			}
		}
	}
}
