/*
 * Shows a 3-2-1 countdown message in the game world, styled and placed according to the viewing
 * player's rank, with tick sounds and music ducking. Injection setters supply the world container,
 * game model, foreground layer and camera before _Start runs. _Start instantiates the message
 * prefab, reads its two labels and its Animator, and arms a one-second timer that Update must
 * advance every frame. Each expiry lowers the count, redraws both labels, plays a higher tick,
 * lowers the music further and replays a random animation. At zero the effect finishes and cleanup
 * destroys the message. UpdatePosition restyles the message whenever the rank changes.
 */
using UnityEngine;
using TMPro;

public class CountDownEffect : AbstractEffect, IGameWorldInjectable, IUpdatable, IGameModelInjectable, IForegroundLayerInjectable, ICameraInjectable, IInjectable
{
	private const float _COUNT_INTERVAL_TIME = 1f;
	private const float _MESSAGE_HEIGHT_1ST = 10f;
	private const float _MESSAGE_HEIGHT_2ND = 7f;
	private const int _COUNTDOWN_START_NUMBER = 3;
	private const int _WINNING_FONT_SIZE = 52;
	private const int _RUNNERUP_FONT_SIZE = 36;

	private GameObject _countDownMessage;
	private TextMeshPro _countTextFront;
	private TextMeshPro _countTextBack;
	private GameObject _gameWorldContainer;
	private Timer _countIntervalTimer;
	private int _count;
	private DataModelFloat _highestTower;
	private DataModelFloat _cameraOffsetModel;
	private Animator _animator;
	private bool _affectMusicVolume;
	/// <summary>
	/// Starts at 0, so until UpdatePosition sets a rank the default centred style applies and no
	/// tick sound plays.
	/// </summary>
	private int _rank;
	private IUser _user;
	private bool _ignoreTimeScale;
	private int _foregroundLayer;
	private Camera _camera;

	/// <summary>
	/// instantIn and targetIn go to the base class, and Clone reads them back through instant and
	/// target.
	/// </summary>
	public CountDownEffect(IUser user = null, bool affectMusicVolume = true, bool ignoreTimeScale = false, bool instantIn = false, string targetIn = null) : base(instantIn, targetIn)
	{
		_user = user;
		_affectMusicVolume = affectMusicVolume;
		_ignoreTimeScale = ignoreTimeScale;
	}

	protected override void _Cleanup()
	{
		if (_countDownMessage != null)
		{
			Object.Destroy(_countDownMessage);
		}
		if (_countIntervalTimer != null)
		{
			_countIntervalTimer.complete -= _HandleCountIntervalTimeComplete;
		}
	}

	public void Update()
	{
		if (_countIntervalTimer != null)
		{
			_countIntervalTimer.Update();
		}
	}

	public void UpdatePosition(int position)
	{
		// The call is ignored once the effect has both started and completed, or when the rank is
		// unchanged. Before _Start the rank is still stored, and _UpdateStyle returns early
		// because no message exists yet.
		if ((_started && _completed) || _rank == position)
		{
			return;
		}
		_rank = position;
		_UpdateStyle();
	}

	public override AbstractEffect Clone()
	{
		return new CountDownEffect(_user, _affectMusicVolume, _ignoreTimeScale, instant, target);
	}

	public void SetGameWorld(GameObject gameWorldContainer)
	{
		_gameWorldContainer = gameWorldContainer;
	}

	public void SetGameModel(GameModel gameData)
	{
		// HIGHEST_TOWER is read unconditionally and used to place ranks 1 and 2. CAMERA_OFFSET is
		// optional; when it is absent the offset counts as 0.
		_highestTower = gameData.GetDataModel<DataModelFloat>("HIGHEST_TOWER");
		if (gameData.ContainsDataModel("CAMERA_OFFSET"))
		{
			_cameraOffsetModel = gameData.GetDataModel<DataModelFloat>("CAMERA_OFFSET");
		}
	}

	public void SetForegroundLayer(int foregroundLayer)
	{
		_foregroundLayer = foregroundLayer;
	}

	public void SetCamera(Camera camera)
	{
		_camera = camera;
	}

	protected override void _Start()
	{
		_countDownMessage = ResourceManager.instance.InstantiateByName("WIN_COUNTDOWN_RACE", Vector3.zero, _gameWorldContainer);
		_countDownMessage.SetLayerRecursively(_foregroundLayer);
		_countTextFront = _countDownMessage.FindChildByName("Label").GetComponent<TextMeshPro>();
		_countTextBack = _countDownMessage.FindChildByName("LabelBack").GetComponent<TextMeshPro>();
		_animator = _countDownMessage.GetComponent<Animator>();
		// With ignoreTimeScale set, the Animator runs on unscaled time, matching the timer created
		// below with the same flag.
		if (_ignoreTimeScale)
		{
			_animator.updateMode = AnimatorUpdateMode.UnscaledTime;
		}
		_count = _COUNTDOWN_START_NUMBER;
		_countIntervalTimer = new Timer(_COUNT_INTERVAL_TIME, _ignoreTimeScale);
		_countIntervalTimer.complete += _HandleCountIntervalTimeComplete;

		string count = _count.ToString();
		_countTextFront.text = count;
		_countTextBack.text = count;

		_UpdateStyle();
		_PlaySound(1f);

		// Music only gets quieter here: 0.6 now, 0.3 at two and 0.05 at one. Each step is skipped
		// when the volume is already at or below that level.
		if (_affectMusicVolume && AudioManager.instance.musicVolume > 0.6f)
		{
			AudioManager.instance.TweenMusicVolume(0.6f, 0.15f);
		}

		_PlayAnimation();
	}

	private void _PlaySound(float pitch)
	{
		// Only a rank-1 player hears the count, played through a PS4ControllerAudioEffect bound to
		// _user.
		if (_rank == 1)
		{
			PS4ControllerAudioEffect audio = new PS4ControllerAudioEffect("SFX_COUNT", 1f, pitch, false, false, true, true);
			audio.SetUser(_user);
			audio.Start();
		}
	}

	private void _PlayAnimation()
	{
		// Random.Range with int bounds excludes the maximum, so this returns 0 or 1 and picks
		// either trigger with equal odds.
		if (Random.Range(0, 2) == 0)
		{
			_animator.SetTrigger("Update1");
		}
		else
		{
			_animator.SetTrigger("Update2");
		}
	}

	private void _UpdateStyle()
	{
		if (_countDownMessage == null)
		{
			return;
		}
		float cameraOffset = 0f;
		if (_cameraOffsetModel != null)
		{
			cameraOffset = _cameraOffsetModel.value;
		}
		Material frontMaterial;
		Material backMaterial;
		// Rank 1 sits 10 units above the highest tower and rank 2 sits 7 units above it with
		// smaller text; both subtract the camera offset. For example, tower 20 and offset 5 put
		// rank 1 at y = 25. Any other rank, including 0, is centred vertically on the camera view.
		switch (_rank)
		{
		case 1:
			frontMaterial = (Material)ResourceManager.instance.GetRawByName("COUNT_MESSAGE_TEXT_FRONT_MATERIAL_0");
			backMaterial = (Material)ResourceManager.instance.GetRawByName("COUNT_MESSAGE_TEXT_BACK_MATERIAL_0");
			_countTextFront.GetComponent<FontChanger>().UpdateFontMaterial(frontMaterial);
			_countTextBack.GetComponent<FontChanger>().UpdateFontMaterial(backMaterial);
			_countTextFront.fontSize = _WINNING_FONT_SIZE;
			_countTextBack.fontSize = _WINNING_FONT_SIZE;
			_countDownMessage.transform.localPosition = new Vector3(0f, _highestTower.value + _MESSAGE_HEIGHT_1ST - cameraOffset);
			break;
		case 2:
			frontMaterial = (Material)ResourceManager.instance.GetRawByName("COUNT_MESSAGE_TEXT_FRONT_MATERIAL_3");
			backMaterial = (Material)ResourceManager.instance.GetRawByName("COUNT_MESSAGE_TEXT_BACK_MATERIAL_3");
			_countTextFront.GetComponent<FontChanger>().UpdateFontMaterial(frontMaterial);
			_countTextBack.GetComponent<FontChanger>().UpdateFontMaterial(backMaterial);
			_countTextFront.fontSize = _RUNNERUP_FONT_SIZE;
			_countTextBack.fontSize = _RUNNERUP_FONT_SIZE;
			_countDownMessage.transform.localPosition = new Vector3(0f, _highestTower.value + _MESSAGE_HEIGHT_2ND - cameraOffset);
			break;
		default:
			frontMaterial = (Material)ResourceManager.instance.GetRawByName("COUNT_MESSAGE_TEXT_FRONT_MATERIAL_0");
			backMaterial = (Material)ResourceManager.instance.GetRawByName("COUNT_MESSAGE_TEXT_BACK_MATERIAL_0");
			_countTextFront.GetComponent<FontChanger>().UpdateFontMaterial(frontMaterial);
			_countTextBack.GetComponent<FontChanger>().UpdateFontMaterial(backMaterial);
			_countTextFront.fontSize = _WINNING_FONT_SIZE;
			_countTextBack.fontSize = _WINNING_FONT_SIZE;

			// Viewport (0.5, 0.5) is the screen centre. Converting it into the container's local
			// space places the message at the visible centre wherever the container is.
			Vector3 centerViewPosition = _camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0f));
			centerViewPosition = _gameWorldContainer.transform.InverseTransformPoint(centerViewPosition);
			_countDownMessage.transform.localPosition = new Vector3(0f, centerViewPosition.y);
			break;
		}
	}

	private void _HandleCountIntervalTimeComplete(Timer obj)
	{
		_count--;

		// The spent timer is detached before a fresh one replaces it, so each timer fires this
		// handler only once.
		_countIntervalTimer.complete -= _HandleCountIntervalTimeComplete;
		// Reaching 0 finishes the effect without ever showing a 0, so a full run lasts three
		// seconds.
		if (_count > 0)
		{
			_countIntervalTimer = new Timer(_COUNT_INTERVAL_TIME, _ignoreTimeScale);
			_countIntervalTimer.complete += _HandleCountIntervalTimeComplete;

			string count = _count.ToString();
			_countTextFront.text = count;
			_countTextBack.text = count;

			// The tick pitch steps through 1, 7/6 and 4/3 for the counts 3, 2 and 1.
			if (_count == 2)
			{
				_PlaySound(1.1666666f);
				if (_affectMusicVolume && AudioManager.instance.musicVolume > 0.3f)
				{
					AudioManager.instance.TweenMusicVolume(0.3f, 0.15f);
				}
			}
			else if (_count == 1)
			{
				_PlaySound(1.33333337f);
				if (_affectMusicVolume && AudioManager.instance.musicVolume > 0.05f)
				{
					AudioManager.instance.TweenMusicVolume(0.05f, 0.15f);
				}
			}
			_PlayAnimation();
		}
		else
		{
			_CompleteAndFinish();
		}
	}
}
