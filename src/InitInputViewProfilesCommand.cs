/// <summary>
/// Registers on-screen input hint profiles for keyboard, PlayStation and Xbox with the shared
/// InputViewManager, then initializes that manager. Each profile pairs its prompt fields with
/// sprite indexes from the constants below and with text and animator keys. Each profile is
/// registered under its profile id, together with the controller names that resolve to it. Xbox is
/// also set as the default profile, and success is reported at the end.
/// </summary>
public class InitInputViewProfilesCommand : AbstractCommand {
    // Sprite Indexes
        private const int PS_SQUARE = 0;
        /// <summary>
        /// These form one running sequence, from PS_SQUARE at 0 to KEY_TAB at 18, so every value is
        /// distinct across the three platforms. Profiles store only these ints, so renumbering one
        /// changes every prompt that uses it.
        /// </summary>
        private const int PS_CROSS = 1;
        private const int PS_CIRCLE = 2;
        private const int PS_TRIANGLE = 3;
        private const int XBOX_X = 4;
        private const int XBOX_Y = 5;
        private const int XBOX_A = 6;
        private const int XBOX_B = 7;
        private const int KEY_X = 8;
        private const int KEY_C = 9;
        private const int KEY_S = 10;
        private const int KEY_D = 11;
        private const int KEY_ESC = 12;
        private const int KEY_UP = 13;
        private const int KEY_LEFT = 14;
        private const int KEY_DOWN = 15;
        private const int KEY_RIGHT = 16;
        private const int KEY_SPACE = 17;
        private const int KEY_TAB = 18;

    public InitInputViewProfilesCommand() : base(null, null) {
    }

    public override void Execute() {
        // PC Keyboard
        InputViewProfile keyboardProfile = new InputViewProfile(InputViewProfiles.PC);
        // On keyboard, Space serves continue, player-select continue and start alike.
        keyboardProfile.continueSprite = KEY_SPACE;
        keyboardProfile.backSprite = KEY_ESC;
        keyboardProfile.continuePlayerSelectSprite = KEY_SPACE;
        keyboardProfile.startSprite = KEY_SPACE;
        keyboardProfile.inviteSprite = KEY_C;
        keyboardProfile.storeSprite = KEY_TAB;
        keyboardProfile.gameInfoSprite = KEY_TAB;
        // The resource arrays hold text keys. Move uses one key on PC but two on PlayStation and
        // Xbox. Nudge always lists left and then right.
        keyboardProfile.moveResources = new string[]{"CONTROLS_EXPLANATION_MOVE_PC"};
        keyboardProfile.rotateResources = new string[]{"CONTROLS_EXPLANATION_NUDGE_ROTATE_PC"};
        keyboardProfile.nudgeResources = new string[]{ "CONTROLS_EXPLANATION_NUDGE_L_PC", "CONTROLS_EXPLANATION_NUDGE_R_PC"};
        keyboardProfile.lightMagicResources = new string[]{"CONTROLS_EXPLANATION_MAGIC_LIGHT_PC"};
        keyboardProfile.darkMagicResources = new string[]{"CONTROLS_EXPLANATION_MAGIC_DARK_PC"};

        // Animator and leaderboard button names differ only by platform suffix: _PC, _PLAYSTATION
        // or _XBOX.
        keyboardProfile.wizardHUDLightAnimator = "WIZARD_HUD_BUTTON_LIGHT_PC";
        keyboardProfile.wizardHUDDarkAnimator = "WIZARD_HUD_BUTTON_DARK_PC";
        keyboardProfile.leaderboardNextButton = "LEADERBOARD_BUTTON_NEXT_PC";
        keyboardProfile.leaderboardPreviousButton = "LEADERBOARD_BUTTON_PREVIOUS_PC";

        Singleton<InputViewManager>.instance.RegisterInputViewProfile(InputViewProfiles.PC, keyboardProfile);
        // Both "Keyboard" and "None" resolve to the PC profile.
        Singleton<InputViewManager>.instance.RegisterControllerName("Keyboard", InputViewProfiles.PC);
        Singleton<InputViewManager>.instance.RegisterControllerName("None", InputViewProfiles.PC);

        // PlayStation
        InputViewProfile playStationProfile = new InputViewProfile(InputViewProfiles.PLAY_STATION);
        // Only the PlayStation profile sets switchContinueAndBack. The keyboard and Xbox profiles
        // leave it at its default.
        playStationProfile.switchContinueAndBack = true;
        playStationProfile.continueSprite = PS_CROSS;
        playStationProfile.backSprite = PS_CIRCLE;
        // Player-select continue and start use Square here, not Cross as plain continue does.
        playStationProfile.continuePlayerSelectSprite = PS_SQUARE;
        playStationProfile.startSprite = PS_SQUARE;
        // Triangle covers invite, store and game info, as Y does on Xbox. On keyboard, Tab covers
        // store and game info, and invite uses C.
        playStationProfile.inviteSprite = PS_TRIANGLE;
        playStationProfile.storeSprite = PS_TRIANGLE;
        playStationProfile.gameInfoSprite = PS_TRIANGLE;
        playStationProfile.moveResources = new string[]{"CONTROLS_EXPLANATION_MOVE_PLAYSTATION_1", "CONTROLS_EXPLANATION_MOVE_PLAYSTATION_2"};
        playStationProfile.rotateResources = new string[]{"CONTROLS_EXPLANATION_NUDGE_ROTATE_PLAYSTATION"};
        playStationProfile.nudgeResources = new string[]{"CONTROLS_EXPLANATION_NUDGE_L_PLAYSTATION", "CONTROLS_EXPLANATION_NUDGE_R_PLAYSTATION"};
        playStationProfile.lightMagicResources = new string[]{"CONTROLS_EXPLANATION_MAGIC_LIGHT_PLAYSTATION"};
        playStationProfile.darkMagicResources = new string[]{"CONTROLS_EXPLANATION_MAGIC_DARK_PLAYSTATION"};

        playStationProfile.wizardHUDLightAnimator = "WIZARD_HUD_BUTTON_LIGHT_PLAYSTATION";
        playStationProfile.wizardHUDDarkAnimator = "WIZARD_HUD_BUTTON_DARK_PLAYSTATION";
        playStationProfile.leaderboardNextButton = "LEADERBOARD_BUTTON_NEXT_PLAYSTATION";
        playStationProfile.leaderboardPreviousButton = "LEADERBOARD_BUTTON_PREVIOUS_PLAYSTATION";

        Singleton<InputViewManager>.instance.RegisterInputViewProfile(InputViewProfiles.PLAY_STATION, playStationProfile);
        // PlayStation 2, 3 and 4 controller names all map to this one profile.
        Singleton<InputViewManager>.instance.RegisterControllerName("PlayStation 2 Controller", InputViewProfiles.PLAY_STATION);
        Singleton<InputViewManager>.instance.RegisterControllerName("PlayStation 3 Controller", InputViewProfiles.PLAY_STATION);
        Singleton<InputViewManager>.instance.RegisterControllerName("PlayStation 4 Controller", InputViewProfiles.PLAY_STATION);

        // Xbox
        InputViewProfile xBoxProfile = new InputViewProfile(InputViewProfiles.XBOX);
        xBoxProfile.continueSprite = XBOX_A;
        xBoxProfile.backSprite = XBOX_B;
        xBoxProfile.continuePlayerSelectSprite = XBOX_A;
        xBoxProfile.startSprite = XBOX_A;
        xBoxProfile.inviteSprite = XBOX_Y;
        xBoxProfile.storeSprite = XBOX_Y;
        xBoxProfile.gameInfoSprite = XBOX_Y;
        xBoxProfile.moveResources = new string[]{"CONTROLS_EXPLANATION_MOVE_XBOX_1", "CONTROLS_EXPLANATION_MOVE_XBOX_2"};
        xBoxProfile.rotateResources = new string[]{"CONTROLS_EXPLANATION_NUDGE_ROTATE_XBOX"};
        xBoxProfile.nudgeResources = new string[]{"CONTROLS_EXPLANATION_NUDGE_L_XBOX", "CONTROLS_EXPLANATION_NUDGE_R_XBOX"};
        xBoxProfile.lightMagicResources = new string[]{"CONTROLS_EXPLANATION_MAGIC_LIGHT_XBOX"};
        xBoxProfile.darkMagicResources = new string[]{"CONTROLS_EXPLANATION_MAGIC_DARK_XBOX"};

        xBoxProfile.wizardHUDLightAnimator = "WIZARD_HUD_BUTTON_LIGHT_XBOX";
        xBoxProfile.wizardHUDDarkAnimator = "WIZARD_HUD_BUTTON_DARK_XBOX";
        xBoxProfile.leaderboardNextButton = "LEADERBOARD_BUTTON_NEXT_XBOX";
        xBoxProfile.leaderboardPreviousButton = "LEADERBOARD_BUTTON_PREVIOUS_XBOX";

        Singleton<InputViewManager>.instance.RegisterInputViewProfile(InputViewProfiles.XBOX, xBoxProfile);
        // The XInput, XBox 360 and XBox One controller names share the Xbox profile.
        Singleton<InputViewManager>.instance.RegisterControllerName("XInput Controller", InputViewProfiles.XBOX);
        Singleton<InputViewManager>.instance.RegisterControllerName("XBox 360 Controller", InputViewProfiles.XBOX);
        Singleton<InputViewManager>.instance.RegisterControllerName("XBox One Controller", InputViewProfiles.XBOX);

        // The same Xbox profile object, already registered under XBOX, also becomes the default.
        Singleton<InputViewManager>.instance.RegisterDefaultProfile(xBoxProfile);
        // Init is called once, after all three profiles, their controller names and the default
        // have been registered.
        Singleton<InputViewManager>.instance.Init();

        // Reports success with no result value. No path here reports an error.
        _CommandDone(SUCCESS, null);
    }
}
