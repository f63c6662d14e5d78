/*
 * Holds the view data for one controller type: sprite indices for prompt buttons, animator and
 * button names, and resource name arrays. GetTextReplacements turns the sprite indices into a new
 * dictionary mapping bracketed tokens such as "[start]" to "<sprite=N>" tags, which
 * InputViewManager registers with LanguageManager.
 */
using System.Collections.Generic;

public class InputViewProfile
{
    public const int KEYBOARD = 0;
    public const int XBOX = 1;
    public const int PLAYSTATION = 2;
    /// <summary>
    /// DEFAULT shares KEYBOARD's value 0.
    /// </summary>
    public const int DEFAULT = KEYBOARD;

    public int continueSprite;
    public int backSprite;
    public int continuePlayerSelectSprite;
    public int startSprite;
    public int inviteSprite;
    public int storeSprite;
    public int gameInfoSprite;

    /// <summary>
    /// Swaps the [continue] and [back] sprites, but only when LanguageManager's current language is
    /// "jp".
    /// </summary>
    public bool switchContinueAndBack;

    public string wizardHUDLightAnimator;
    public string wizardHUDDarkAnimator;

    public string leaderboardPreviousButton;
    public string leaderboardNextButton;

    /// <summary>
    /// Empty arrays rather than null, so callers can iterate before any resources are assigned.
    /// </summary>
    public string[] moveResources = new string[0];
    public string[] rotateResources = new string[0];
    public string[] nudgeResources = new string[0];
    public string[] lightMagicResources = new string[0];
    public string[] darkMagicResources = new string[0];

    public InputViewProfile(int typeIn)
    {
        type = typeIn;
    }

    public int type
    {
        get;
        private set;
    }

    public Dictionary<string, string> GetTextReplacements()
    {
        Dictionary<string, string> textReplacements = new Dictionary<string, string>();

        // Example: continueSprite 3, backSprite 7, switch on and language jp gives [continue] ->
        // <sprite=7> and [back] -> <sprite=3>; any other language keeps 3 and 7.
        if (switchContinueAndBack == true
                && Singleton<LanguageManager>.instance.currentLanguage == "jp")
        {
            textReplacements.Add("[continue]", "<sprite=" + backSprite + ">");
            textReplacements.Add("[back]", "<sprite=" + continueSprite + ">");
        }
        else
        {
            textReplacements.Add("[continue]", "<sprite=" + continueSprite + ">");
            textReplacements.Add("[back]", "<sprite=" + backSprite + ">");
        }

        textReplacements.Add("[continuePlayerSelect]", "<sprite=" + continuePlayerSelectSprite + ">");
        textReplacements.Add("[start]", "<sprite=" + startSprite + ">");
        textReplacements.Add("[invite]", "<sprite=" + inviteSprite + ">");
        textReplacements.Add("[store]", "<sprite=" + storeSprite + ">");
        textReplacements.Add("[gameInfo]", "<sprite=" + gameInfoSprite + ">");

        // A fresh dictionary of seven entries on each call, so changes made by the caller don't
        // reach the profile.
        return textReplacements;
    }
}
