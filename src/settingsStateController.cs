/*
 * Builds and runs the settings screen as two side-by-side pages of select models. The first page
 * holds audio, explanations and popups; the second holds display mode, resolution, quality, vsync,
 * language and an apply item. Audio and explanation changes take effect and are written to the
 * PlayerStats save model at once. Graphics and language changes only set flags and enable the
 * apply item, and choosing apply pushes them to the screen, quality manager and language utility,
 * then saves the current user, as going back also does. The current page handles input first;
 * unhandled actions move the selection or slide the anchor by 1920 units per page.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using DG.Tweening;

internal class SettingsStateController : AbstractMenuStateController
{
	private const float _PAUSE_AUDIO_VOLUME = 0.05f;
	/// <summary>
	/// Ids given to the select models; the setting and element handlers compare against them to
	/// tell which item fired.
	/// </summary>
	public const string QUALITY = "QUALITY";
	public const string RESOLUTION = "RESOLUTION";
	public const string FULLSCREEN = "FULLSCREEN";
	public const string VSYNC = "VSYNC";
	public const string SFX = "SFX";
	public const string PS4CONTROLLER_SFX = "PS4CONTROLLER_SFX";
	public const string MUSIC = "MUSIC";
	public const string STATS = "STATS";
	public const string CREDITS = "CREDITS";
    public const string KEYBINDING = "KEYBINDING";
    public const string APPLY_GRAPHICS_SETTINGS = "APPLY_GRAPHICS_SETTINGS";
	public const string LANGUAGE = "LANGUAGE";
	public const string EXPLANATIONS = "EXPLANATIONS";
	public const string SET_PLAYER_1 = "SET_PLAYER_1";
	public const string SET_PLAYER_2 = "SET_PLAYER_2";

    /// <summary>
    /// _OnStateLoaded reads the volumes from this model as the sliders' start values, so Enable
    /// must have set it first.
    /// </summary>
    private PlayerStats _playerStats;

    /// <summary>
    /// Controller ids handed to each page: four controllers plus the keyboard.
    /// </summary>
    private string[] _controllerIds;
    private SettingsSliderSelectModel _sfxModel;
    private SettingsSliderSelectModel _musicModel;
    private SettingsToggleSelectModel _explanationsModel;
    private SettingsMultipleSelectModel _languageModel;

    private SettingsMultipleSelectModel _resolutionModel;
    private SettingsMultipleSelectModel _qualityModel;
    private SettingsToggleSelectModel _fullScreenModel;
    private SettingsToggleSelectModel _vSyncModel;

    private SettingsApplySelectModel _applyModel;

    /// <summary>
    /// Pending-change flags set by the change handlers and cleared by the apply methods; together
    /// they decide what apply does and whether the user is saved.
    /// </summary>
    private bool _graphicsChanged;
    private bool _languageChanged;

    private List<SettingsPageListElementComponent> _pages;
    /// <summary>
    /// Index into _pages; the anchor's local x is -1920 times this value.
    /// </summary>
    private int _currentPage;

    private GameObject _settingsAnchor;
    private GameObject _arrowNext;
    private GameObject _arrowPrevious;
    private MouseEventHandler _previousMouseEventHandler;
    private MouseEventHandler _nextMouseEventHandler;
	
    public SettingsStateController(string nextStateIn = "MAIN_MENU", string defaultGameTypeIn = null) : base(nextStateIn)
    {
        _sceneName = "Settings";
        _controllerIds = new string[]{"CONTROLLER_1", "CONTROLLER_2", "CONTROLLER_3", "CONTROLLER_4", "KEYBOARD"};
    }

    #region AbstractState

    protected override void _OnStateLoaded()
    {
        base._OnStateLoaded();

        // Reset on each load, so a change left pending from an earlier visit is not applied.
        _graphicsChanged = false;
        _languageChanged = false;

        var container = GameObject.Find("UI Root/Container");
        WBTools.FindChildByName(container, "Header/Text").GetComponent<TextMeshProUGUI>().text = "SETTINGS";

        var settings1 = new List<SelectModel>();
        var settings2 = new List<SelectModel>();

        _pages = new List<SettingsPageListElementComponent>();

		// Sfx, music and explanations report through _HandleSettingChanged, which applies them
		// right away.
		_sfxModel = new SettingsSliderSelectModel(_playerStats.sfxVolume, SFX, "SETTING_SFX", "SFX_ICON");
        _sfxModel.change += _HandleSettingChanged;
        settings1.Add(_sfxModel);

		_musicModel = new SettingsSliderSelectModel(_playerStats.musicVolume, MUSIC, "SETTING_MUSIC", "MUSIC_ICON");
        _musicModel.change += _HandleSettingChanged;
        settings1.Add(_musicModel);
		
		_explanationsModel = new SettingsToggleSelectModel(Singleton<ExplanationManager>.instance.explanationsEnabled, EXPLANATIONS, "SETTING_EXPLANATIONS", "EXPLANATIONS_ICON");
        _explanationsModel.change += _HandleSettingChanged;
		settings1.Add(_explanationsModel);

		// Popup items carry the popup type to open, and no change handler is attached to them.
		var stats = new SettingsPopupSelectModel(STATS, "SETTINGS_STATS", typeof(StatsPopup), "STATS_ICON" );
		settings1.Add(stats);

		var credits = new SettingsPopupSelectModel(CREDITS, "SETTING_CREDITS", typeof(CreditsPopup), "CREDITS_ICON");
		settings1.Add(credits);

        var keyBinding = new SettingsPopupSelectModel(KEYBINDING, "SETTING_KEYBINDING", typeof(KeybindingPopup), "KEYBINDING_ICON");
		settings1.Add( keyBinding );

        // Settings page 2

        _fullScreenModel = new SettingsToggleSelectModel(Screen.fullScreen, FULLSCREEN, "SETTINGS_FULLSCREEN", "FULL_SCREEN_ICON");
        _fullScreenModel.change += _HandleGraphicsChanged;
        settings2.Add(_fullScreenModel);

        var resolutionModels = new List<SettingsResolutionSelectItemModel>();
        var currentResolutionIndex = 0;
        // Finds the entry matching the current screen size. With no break the last match wins, and
        // index 0 is used if none matches.
        for(var i = 0; i < Screen.resolutions.Length; ++i)
        {
            var resolution = Screen.resolutions[i];
            if(resolution.width == Screen.width && resolution.height == Screen.height)
            {
                currentResolutionIndex = i;
            }
            resolutionModels.Add(new SettingsResolutionSelectItemModel(resolution));
        }
        _resolutionModel = new SettingsMultipleSelectModel(resolutionModels.ToArray(), currentResolutionIndex, RESOLUTION, "SETTINGS_RESOLUTION", "RESOLUTION_ICON");
        _resolutionModel.change += _HandleGraphicsChanged;
        settings2.Add(_resolutionModel);

        var qualityModels = new List<SettingsQualitySelectItemModel>();
        // Quality starts at LOW (index 0) when the current profile id is none of these three.
        var qualities = new string[] { "LOW", "MEDIUM", "HIGH" };
        var currentQualityIndex = 0;
        for (var i = 0; i < qualities.Length; ++i)
        {
            var q = qualities[i];
            if(q == Singleton<QualitySettingsManager>.instance.currentProfileId)
            {
                currentQualityIndex = i;
            }
            qualityModels.Add(new SettingsQualitySelectItemModel(q));
        }
        _qualityModel = new SettingsMultipleSelectModel(qualityModels.ToArray(), currentQualityIndex, QUALITY, "SETTINGS_QUALITY", "QUALITY_ICON");
        _qualityModel.change += _HandleGraphicsChanged;
        settings2.Add(_qualityModel);

        // Vsync shows as on only when vSyncCount is exactly 1; _ApplyGraphicsSettings writes back
        // 1 or 0.
        _vSyncModel = new SettingsToggleSelectModel(QualitySettings.vSyncCount == 1, VSYNC, "SETTINGS_VSYNC", "V_SYNC_ICON");
        _vSyncModel.change += _HandleGraphicsChanged;
        settings2.Add(_vSyncModel);

        var languageModels = new List<SettingsLanguageSelectItemModel>();
        languageModels.Add(new SettingsLanguageSelectItemModel("SETTINGS_FLAG_en", "en", "en_US"));
        languageModels.Add(new SettingsLanguageSelectItemModel("SETTINGS_FLAG_de", "de", "de_DE"));
        languageModels.Add(new SettingsLanguageSelectItemModel("SETTINGS_FLAG_fr", "fr", "fr_FR"));
        languageModels.Add(new SettingsLanguageSelectItemModel("SETTINGS_FLAG_es", "es", "es_ES"));
        languageModels.Add(new SettingsLanguageSelectItemModel("SETTINGS_FLAG_pt", "pt", "pt_PT"));
        languageModels.Add(new SettingsLanguageSelectItemModel("SETTINGS_FLAG_it", "it", "it_IT"));
        languageModels.Add(new SettingsLanguageSelectItemModel("SETTINGS_FLAG_ch", "ch", "zh_CN"));
        languageModels.Add(new SettingsLanguageSelectItemModel("SETTINGS_FLAG_tw", "tw", "zh_TW"));
        languageModels.Add(new SettingsLanguageSelectItemModel("SETTINGS_FLAG_jp", "jp", "ja_JP"));
        languageModels.Add(new SettingsLanguageSelectItemModel("SETTINGS_FLAG_ko", "ko", "ko_KO"));
        languageModels.Add(new SettingsLanguageSelectItemModel("SETTINGS_FLAG_ru", "ru", "ru_RU"));
        languageModels.Add(new SettingsLanguageSelectItemModel("SETTINGS_FLAG_pl", "pl", "pl_PL"));
        languageModels.Add(new SettingsLanguageSelectItemModel("SETTINGS_FLAG_ar", "ar", "AR_EG"));
        languageModels.Add(new SettingsLanguageSelectItemModel("SETTINGS_FLAG_tr", "tr", "tr_TR"));
        languageModels.Add(new SettingsLanguageSelectItemModel("SETTINGS_FLAG_nl", "nl", "nl_NL"));
        languageModels.Add(new SettingsLanguageSelectItemModel("SETTINGS_FLAG_sv", "sv", "sv_SV"));
        languageModels.Add(new SettingsLanguageSelectItemModel("SETTINGS_FLAG_no", "no", "no_NO"));
        languageModels.Add(new SettingsLanguageSelectItemModel("SETTINGS_FLAG_fl", "fl", "fl_FL"));
        languageModels.Add(new SettingsLanguageSelectItemModel("SETTINGS_FLAG_ro", "ro", "ro_RO"));
        var index = 0;
        // The first language matching the current one is selected; otherwise the list starts on
        // its first entry.
        for(var i = 0; i < languageModels.Count; ++i)
        {
            var languageModel = languageModels[i];
            if(languageModel.language == Singleton<LanguageManager>.instance.currentLanguage)
            {
                index = i;
                break;
            }
        }

        _languageModel = new SettingsMultipleSelectModel(languageModels.ToArray(), index, QUALITY, "SETTING_LANGUAGE", "LANGAUGE_ICON");
        // Language changes are held until apply, like graphics changes, but through their own
        // flag.
        _languageModel.change += _HandleLanguageChanged;
        settings2.Add(_languageModel);
		
        // Enabled by any graphics or language change, and disabled again after applying.
        _applyModel = new SettingsApplySelectModel(SettingsStateController.APPLY_GRAPHICS_SETTINGS, "SETTING_APPLY", null);

        settings2.Add(_applyModel);

        _settingsAnchor = WBTools.FindChildByName(container, "SettingsAnchor");

        // Page one sits at x 0 and page two at x 1920 under the shared anchor, so moving the
        // anchor to -1920 brings page two into view.
        var page = new SettingsPageListElementComponent(_settingsAnchor, new Vector3(0f, 0f, 0), settings1, _controllerIds);
        page.elementSelected += _HandleElementSelected;
        _pages.Add(page);

        if(settings2.Count > 0)
        {
            var page2 = new SettingsPageListElementComponent(_settingsAnchor, new Vector3(1920f, 0f, 0), settings2, _controllerIds);
            page2.elementSelected += _HandleElementSelected;
            _pages.Add(page2);
        }

        _arrowNext = WBTools.FindChildByName(container, "ArrowNext");
        _nextMouseEventHandler = _arrowNext.AddComponent<MouseEventHandler>();
        _nextMouseEventHandler.click += _HandleNextClicked;

        _arrowPrevious = WBTools.FindChildByName(container, "ArrowPrevious");
        _previousMouseEventHandler = _arrowPrevious.AddComponent<MouseEventHandler>();
        _previousMouseEventHandler.click += _HandlePreviousClicked;

        // The screen starts on the first page, so only the next arrow can show, and not even that
        // with a single page.
        _arrowPrevious.SetActive(false);
        if (_pages.Count == 1)
        {
            _arrowNext.SetActive(false);
        }
    }

    public override void Enable(string prevStateName, object data = null)
    {
        base.Enable(prevStateName, data);

        // Get the controller from the first slot
        if (_gameSetup.inputs != null && _gameSetup.inputs.Length > 0)
        {
            _controller = _gameSetup.inputs[0];
        }

        // Grab the player stats
        _playerStats = Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS");
    }

    public override void Disable(string nextStateName)
    {
        // The null checks let Disable run when the models were never built.
        if (_resolutionModel != null)
        {
            _resolutionModel.change -= _HandleGraphicsChanged;
        }
        if(_qualityModel != null)
        {
            _qualityModel.change -= _HandleGraphicsChanged;
        }
        if(_fullScreenModel != null)
        {
            _fullScreenModel.change -= _HandleGraphicsChanged;
        }
        if (_vSyncModel != null)
        {
            _vSyncModel.change -= _HandleGraphicsChanged;
        }
        if(_languageModel != null)
        {
            _languageModel.change -= _HandleLanguageChanged;
        }
        if(_sfxModel != null)
        {
            _sfxModel.change -= _HandleSettingChanged;
        }
		if(_musicModel != null)
		{
			_musicModel.change -= _HandleSettingChanged;
		}
        if(_explanationsModel != null)
        {
            _explanationsModel.change -= _HandleSettingChanged;
        }

        foreach(SettingsPageListElementComponent page in _pages)
        {
            page.elementSelected -= _HandleElementSelected;
            page.Cleanup();
        }
        // Pages are cleared and the page index is reset, so a later load starts again from page
        // one.
        _pages.Clear();
        _currentPage = 0;

        base.Disable(nextStateName);
    }

    public override void UpdateController()
    {
        base.UpdateController();

        // Forwards the controller update to every page.
        foreach(SettingsPageListElementComponent page in _pages)
        {
            page.Update();
        }
    }
    #endregion

    #region Methods
    private void _ApplyGraphicsSettings()
    {
        // Item values are boxed: a Resolution in the resolution list and a profile id string in
        // the quality list.
        var resolution = (Resolution)_resolutionModel.currentItem.GetValue();
        // Resolution and fullscreen are applied together in one SetResolution call, using the
        // toggle's value.
        Screen.SetResolution(resolution.width, resolution.height, _fullScreenModel.value);

        string profileId = _qualityModel.currentItem.GetValue().ToString();
        Singleton<QualitySettingsManager>.instance.SetQualityProfile(profileId);
        _playerStats.qualityProfile = profileId;

        // If the scene has an aspect ratio overlay, it is resized to the new resolution.
        AspectRatioOverlay overlay = GameObject.FindObjectOfType<AspectRatioOverlay>();
        if (overlay != null)
        {
            overlay.UpdateRatio(resolution.width, resolution.height);
        }

        QualitySettings.vSyncCount = (_vSyncModel.value? 1 : 0);
        // The quality profile and vsync are stored in PlayerStats; the resolution is not written
        // there.
        _playerStats.vSyncCount = QualitySettings.vSyncCount;

        _graphicsChanged = false;
    }

    private void _ApplyLanguageSettings()
    {
        // Throws InvalidCastException if the current item is not a language item.
        var languageModel = (SettingsLanguageSelectItemModel)(object)_languageModel.currentItem;
        _playerStats.language = languageModel.language;
        _playerStats.locale = languageModel.locale;

        LanguageUtil.SetLanguageAndLocale(languageModel.language, languageModel.locale);

        // Disable unsubscribes every model and cleans up the pages, then Enable re-enters the
        // state and reloads PlayerStats from the save manager.
        this.Disable("SETTINGS");
        this.Enable("SETTINGS");

        _languageChanged = false;
    }

    protected override void _CreateNavigationMenu()
    {
        _navigationMenu.AddMenuItem(new NavigationMenuItemStruct("NAVIGATION_MENU_ITEM_RED", "NAVIGATION_BACK", _BACK), "RIGHT");
        _navigationMenu.AddMenuItem(new NavigationMenuItemStruct("NAVIGATION_MENU_ITEM_YELLOW", "NAVIGATION_SELECT", _CONTINUE), "RIGHT");
    }
    #endregion

    #region Event Handlers
    private void _HandleSettingChanged(SettingsItemSelectModel setting)
    {
        // The sfx slider drives both the sfx and ambient volumes, and only the sfx value is saved.
        if (setting.id == SFX)
        {
            MonoBehaviourSingleton<AudioManager>.instance.sfxUserVolume = _sfxModel.value;
            MonoBehaviourSingleton<AudioManager>.instance.ambientUserVolume = _sfxModel.value;
            _playerStats.sfxVolume = _sfxModel.value;
        }
        else if (setting.id == MUSIC)
        {
            MonoBehaviourSingleton<AudioManager>.instance.musicUserVolume = _musicModel.value;
            _playerStats.musicVolume = _musicModel.value;
        }
        else if(setting.id == EXPLANATIONS)
        {
            // Each change event flips the manager's flag instead of reading the toggle model's
            // value; turning explanations on also resets all explanations.
            Singleton<ExplanationManager>.instance.explanationsEnabled = !Singleton<ExplanationManager>.instance.explanationsEnabled;
            _playerStats.explanationsEnabled = Singleton<ExplanationManager>.instance.explanationsEnabled;
            if(_playerStats.explanationsEnabled) { Singleton<ExplanationManager>.instance.ResetAllExplanations(); }
        }
    }

    private void _HandleGraphicsChanged(SettingsItemSelectModel model)
    {
        // Nothing changes on screen here; the change waits for the apply item.
        _graphicsChanged = true;
        _applyModel.enabled = true;
    }

    private void _HandleLanguageChanged(SettingsItemSelectModel model)
    {
        _languageChanged = true;
        _applyModel.enabled = true;
    }

    protected override void _GoBack()
    {
        // The user is saved on leaving, so audio and explanation changes, which bypass the apply
        // item, are kept.
        Singleton<SaveDataManager>.instance.SaveUser(MonoBehaviourSingleton<UserManager>.instance.currentUser);
        base._GoBack();
    }

    private void _HandleElementSelected(string settingsItemID)
    {
        // Apply presses are ignored unless a change has enabled the item.
        if(settingsItemID == APPLY_GRAPHICS_SETTINGS && _applyModel.enabled)
        {
            // Read before applying, because both apply methods clear their flags.
            var saveUser = _graphicsChanged || _languageChanged;
            if (_graphicsChanged)
            {
                _ApplyGraphicsSettings();
            }
            if(_languageChanged)
            {
                // Language is applied after graphics; it disables and re-enables the state, which
                // also cleans up the pages.
                _ApplyLanguageSettings();
            }
            _applyModel.enabled = false;
            if(saveUser)
            {
                // Save out the changes
                Singleton<SaveDataManager>.instance.SaveUser(MonoBehaviourSingleton<UserManager>.instance.currentUser);
            }
        }
    }

    private void _HandlePreviousClicked()
    {
        // With two pages, the only move back is to page one, so the previous arrow hides and the
        // next arrow shows.
        if(_currentPage > 0)
        {
            --_currentPage;
            // Tweens the anchor over 0.3 seconds, e.g. page 0 goes to x 0 and page 1 goes to x
            // -1920.
            _settingsAnchor.transform.DOLocalMoveX(_currentPage * -1920, 0.3f);
            _arrowPrevious.SetActive(false);
            _arrowNext.SetActive(true);
            // Selection resets to the first item of the page now in view.
            _pages[_currentPage].SetSpecificItem(0);
        }
    }

    private void _HandleNextClicked()
    {
        // The next arrow is hidden after moving forward, which fits the two pages built here.
        if(_currentPage < _pages.Count - 1)
        {
            ++_currentPage;
            _settingsAnchor.transform.DOLocalMoveX(_currentPage * -1920, 0.3f);
            _arrowPrevious.SetActive(true);
            _arrowNext.SetActive(false);
            _pages[_currentPage].SetSpecificItem(0);
        }
    }

    protected override void _HandleAction(string actionId, float value)
    {
        base._HandleAction(actionId, value);

        // The current page gets the action first; only actions it does not handle are used below.
        var handled = _pages[_currentPage].HandleAction(actionId, value);

        if(!handled)
        {
            if (actionId == _CONTINUE)
            {
                if (value > 0)
                {
                    _pages[_currentPage].PressCurrent();
                }
            }
            else if (actionId == "UP" && value > 0)
            {
                // UP moves the selection by y -1 and DOWN by y +1, so y grows down the list.
                _pages[_currentPage].Move(new Vector2(0f, -1f));
            }
            else if (actionId == "DOWN" && value > 0)
            {
                _pages[_currentPage].Move(new Vector2(0f, 1f));
            }
            else if ((actionId == "LEFT" || actionId == "PREVIOUS") && value > 0)
            {
                // LEFT and RIGHT change pages only when the page left them unhandled.
                _HandlePreviousClicked();
            }
            else if ((actionId == "RIGHT" || actionId == "NEXT") && value > 0)
            {
                _HandleNextClicked();
            }
        }
    }
	#endregion
}
