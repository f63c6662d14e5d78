/*
 * Picks a language code and locale from a Unity SystemLanguage, loads that language, then
 * registers placeholders that are replaced in all text: button tags become sprite tags and
 * [controller] becomes a localized word. SetLanguage only chooses the pair; SetLanguageAndLocale
 * does the loading and registration and can also be called directly with other pairs.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageUtil
{
    public static void SetLanguage(SystemLanguage sysLang)
    {
        // Every switch branch, the default included, overwrites these values.
        string language = "en";
        string locale = "en_US";

        // The codes chosen here go to LoadLanguage and the registration step as they stand; every
        // locale this switch yields has a matching [controller] case below.
        switch (sysLang)
        {
            case SystemLanguage.Arabic:
                language = "ar";
                locale = "AR_EG";
                break;
            case SystemLanguage.Chinese:
                language = "tw";
                locale = "zh_TW";
                break;
            case SystemLanguage.ChineseSimplified:
                language = "ch";
                locale = "zh_CN";
                break;
            case SystemLanguage.German:
                language = "de";
                locale = "de_DE";
                break;
            case SystemLanguage.Finnish:
                language = "fl";
                locale = "fl_FL";
                break;
            case SystemLanguage.French:
                language = "fr";
                locale = "fr_FR";
                break;
            case SystemLanguage.Italian:
                language = "it";
                locale = "it_IT";
                break;
            case SystemLanguage.Japanese:
                language = "jp";
                locale = "ja_JP";
                break;
            case SystemLanguage.Korean:
                language = "ko";
                locale = "ko_KO";
                break;
            case SystemLanguage.Russian:
                language = "ru";
                locale = "ru_RU";
                break;
            case SystemLanguage.Dutch:
                language = "nl";
                locale = "nl_NL";
                break;
            case SystemLanguage.Spanish:
                language = "es";
                locale = "es_ES";
                break;

            case SystemLanguage.Norwegian:
                language = "no";
                locale = "no_NO";
                break;
            case SystemLanguage.Polish:
                language = "pl";
                locale = "pl_PL";
                break;
            case SystemLanguage.Portuguese:
                language = "pt";
                locale = "pt_BR";
                break;
            case SystemLanguage.Romanian:
                language = "ro";
                locale = "ro_RO";
                break;
            case SystemLanguage.Swedish:
                language = "sv";
                locale = "sv_SV";
                break;
            case SystemLanguage.Turkish:
                language = "tr";
                locale = "tr_TR";
                break;
            // Any language not listed, English and unknown ones included, falls back to en and
            // en_US.
            default:
                language = "en";
                locale = "en_US";
                break;
        }

        SetLanguageAndLocale(language, locale);
    }

    public static void SetLanguageAndLocale(string language, string locale)
    {
        // The Arabic flag is set only when the code is exactly ar.
        bool isArabic = language == "ar";
        LanguageManager.instance.LoadLanguage(language, isArabic);

        // A new table is built on every call and handed to RegisterGlobalReplacements as a whole.
        Dictionary<string, string> globalReplacement = new Dictionary<string, string>();
        // This reads the language LoadLanguage has just loaded, not the argument. For jp, the
        // sprites for [continue] and [back] are swapped, so continue uses sprite 2 and back uses
        // sprite 1.
        if (LanguageManager.instance.currentLanguage != "jp")
        {
            globalReplacement.Add("[continue]", "<sprite=1>");
            globalReplacement.Add("[back]", "<sprite=2>");
        }
        else
        {
            globalReplacement.Add("[continue]", "<sprite=2>");
            globalReplacement.Add("[back]", "<sprite=1>");
        }
        // These keys map the same way in every language; [invite] and [store] both use sprite 3.
        globalReplacement.Add("[start]", "<sprite=0>");
        globalReplacement.Add("[invite]", "<sprite=3>");
        globalReplacement.Add("[store]", "<sprite=3>");

        // Locales are matched exactly and with case, so the Arabic case must be AR_EG. A locale
        // with no case gets no [controller] entry. es_419, fr_CA and pt_PT are reached only when
        // SetLanguageAndLocale is called directly.
        switch (locale)
        {
            case "AR_EG":
                // Only the Arabic term is passed through ReverseString before it is stored.
                globalReplacement.Add("[controller]", LanguageManager.instance.ReverseString("وحدة تحكم"));
                break;
            case "zh_CN":
                globalReplacement.Add("[controller]", "控制器");
                break;
            case "zh_TW":
                globalReplacement.Add("[controller]", "控制器");
                break;
            case "de_DE":
                globalReplacement.Add("[controller]", "controller");
                break;
            case "en_US":
                globalReplacement.Add("[controller]", "controller");
                break;
            case "es_ES":
                globalReplacement.Add("[controller]", "mando");
                break;
            case "es_419":
                globalReplacement.Add("[controller]", "control");
                break;
            case "fl_FL":
                globalReplacement.Add("[controller]", "ohjain");
                break;
            case "fr_FR":
                globalReplacement.Add("[controller]", "manette de jeu");
                break;
            case "fr_CA":
                globalReplacement.Add("[controller]", "manette");
                break;
            case "it_IT":
                globalReplacement.Add("[controller]", "controller");
                break;
            case "ja_JP":
                globalReplacement.Add("[controller]", "コントローラー");
                break;
            case "ko_KO":
                globalReplacement.Add("[controller]", "컨트롤러");
                break;
            case "nl_NL":
                globalReplacement.Add("[controller]", "controller");
                break;
            case "no_NO":
                globalReplacement.Add("[controller]", "kontroller");
                break;
            case "pl_PL":
                globalReplacement.Add("[controller]", "kontroler");
                break;
            case "pt_BR":
                globalReplacement.Add("[controller]", "controle");
                break;
            case "pt_PT":
                globalReplacement.Add("[controller]", "comando");
                break;
            case "ru_RU":
                globalReplacement.Add("[controller]", "контроллер");
                break;
            case "sv_SV":
                globalReplacement.Add("[controller]", "handkontroll");
                break;
            case "tr_TR":
                globalReplacement.Add("[controller]", "kontrol cihazı");
                break;
            case "ro_RO":
                globalReplacement.Add("[controller]", "controller");
                break;
        }

        // Replacements are registered after the language has loaded. Each key is added once per
        // call, since Dictionary.Add throws on a duplicate key.
        LanguageManager.instance.RegisterGlobalReplacements(globalReplacement);
    }
}
