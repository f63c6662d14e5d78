using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The board of a player on another peer. Its floor, wizard and bricks are spawned by their owner
/// and reach this board through SetSpawnedWorldObject; the states follow the owner's through the
/// game type's state messages.
/// </summary>
public class RemoteGameController : AbstractGameController
{
	private NetPlayer _netPlayer;
	private AbstractGameBaskController _baskController;

	public RemoteGameController(string id) : base(id)
	{
	}

	public void SetPlayer(NetPlayer netPlayer)
	{
		_netPlayer = netPlayer;
	}

	/// <summary>
	/// The owner's objects are set up here: the wizard gets this board's wizard, the others are
	/// injected (tower, play controller, player) and create their own world object.
	/// </summary>
	public override void SetSpawnedWorldObject(GameObject gameObject, string resourceName)
	{
		NetworkWorldObject networkWorldObject = gameObject.GetComponent<NetworkWorldObject>();
		if (networkWorldObject != null && !networkWorldObject.isLocalObject)
		{
			if (resourceName == ResourceName.WIZARD_ + wizardId)
			{
				networkWorldObject.SetWorldObject(_wizard);
			}
			if (networkWorldObject is IInjectable)
			{
				Inject((IInjectable)networkWorldObject);
			}
			if (networkWorldObject is INetPlayerInjectable && _netPlayer != null)
			{
				((INetPlayerInjectable)networkWorldObject).SetNetPlayer(_netPlayer);
			}
			networkWorldObject.Init();
		}
		base.SetSpawnedWorldObject(gameObject, resourceName);
	}

	protected override void _Init()
	{
		_gameWorldContainer.name = "GameWorld " + id;

		_wizard = new Wizard(wizardId, _backgroundCamera.layer, _gameWorldContainer, _gameModel.GetDataModel<DataModelFloat>(_wizardHeightModelName), _gameModel.GetDataModel<DataModelFloat>(GameDataModelName.CAMERA_OFFSET), false, _allowWizardMoveDownInBask);

		GameFinishRequestedController finishRequestedController = new GameFinishRequestedController();

		AddStateController("INTRO", new GameIntroController());
		AddStateController("GAME", new RemoteGamePlayController());
		AddStateController("FINISH_REQUESTED", finishRequestedController);
		AddStateController("WIN_REQUESTED", finishRequestedController);
		AddStateController("FINISH", new GameFinishController());
		AddStateController("ROOF", new RemoteRoofController());
		AddStateController("BASK", new GameBaskController());
		// The mode's own states, but for play and the roof: the owner plays this board and finishes its
		// roof (a puzzle's roof finishes at once, which here would end the game a second time).
		if (customStateControllers != null)
		{
			foreach (KeyValuePair<string, AbstractStateController> customStateController in customStateControllers)
			{
				if (customStateController.Key != "GAME" && customStateController.Key != "ROOF")
				{
					AddStateController(customStateController.Key, customStateController.Value);
				}
			}
		}
		_baskController = (AbstractGameBaskController)_GetStateController("BASK");
		_baskController.baskFinished += _HandleGameFinished;
	}

	protected override void _Cleanup()
	{
		if (_baskController != null)
		{
			_baskController.baskFinished -= _HandleGameFinished;
		}
		base._Cleanup();
	}
}
