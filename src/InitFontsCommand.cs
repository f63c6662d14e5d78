/*
 * Registers, in one synchronous pass, a table of font material resources and the per-locale font
 * replacements that point at them. Execute works through 65 style groups, and each group follows
 * the same two steps. First it registers four resources through the ResourceManager singleton, one
 * for each family folder: Meiryo, HansSansBold, HansSansKR and Myriad. Then it registers six
 * replacements for the matching EnzoBlack key through the FontManager singleton. In every
 * replacement, the second argument repeats the name of a resource registered in the same group, so
 * the two halves of a group have to be edited together. After the last group, the command reports
 * success through _CommandDone.
 */
using UnityEngine;


/// <summary>
/// A command with no fields. All its work is the fixed sequence of literal registration calls in
/// Execute. Running it a second time repeats exactly the same calls with the same arguments, so any
/// handling of repeated registrations rests with the two managers, not with this class.
/// </summary>
public class InitFontsCommand : AbstractCommand
{
	/// <summary>
	/// Passes null for both base-constructor arguments. The command takes no input, because every
	/// name, path, locale code and replacement it registers is written as a literal in Execute.
	/// </summary>
	public InitFontsCommand() : base(null, null)
	{
	}

	/// <summary>
	/// Makes 260 RegisterResource calls and 390 RegisterFontReplacement calls, then signals
	/// completion. No call is wrapped in a try block, so an exception from either manager leaves
	/// earlier registrations in place and skips _CommandDone. Styles appear in two runs: Black
	/// through YellowOrange, then the base EnzoBlack group, then BasicWhite through SilverFront.
	/// Search both runs before adding a style, so that no key is registered twice.
	/// </summary>
	public override void Execute()
	{
		{
			// Sets the naming rule that every group repeats. The resource name is the family plus
			// the style suffix, and the path is Materials/Fonts/, then the family folder, then a
			// slash, then that same name. For the Black style, Meiryo becomes MeiryoBlack at
			// Materials/Fonts/Meiryo/MeiryoBlack. Every RegisterResource call here passes false as
			// its third argument.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoBlack", "Materials/Fonts/Meiryo/MeiryoBlack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldBlack", "Materials/Fonts/HansSansBold/HansSansBoldBlack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRBlack", "Materials/Fonts/HansSansKR/HansSansKRBlack", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadBlack", "Materials/Fonts/Myriad/MyriadBlack", false);

			// The key is EnzoBlack plus the style suffix, so the Black style gives EnzoBlackBlack.
			// The locale codes ru and jp both map to a Meiryo resource, ch and tw to HansSansBold,
			// ko to HansSansKR, and ar to Myriad. The first struct argument depends only on the
			// family, never on the style.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlack", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBlack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlack", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBlack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlack", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBlack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlack", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBlack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlack", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRBlack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlack", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadBlack"));

			// Registers BlackThickOutline for the four families. This style is distinct from
			// BlackOutline, which is registered in the second run. The two suffixes share a
			// prefix, so check the full name when editing either one.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoBlackThickOutline", "Materials/Fonts/Meiryo/MeiryoBlackThickOutline", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldBlackThickOutline", "Materials/Fonts/HansSansBold/HansSansBoldBlackThickOutline", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRBlackThickOutline", "Materials/Fonts/HansSansKR/HansSansKRBlackThickOutline", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadBlackThickOutline", "Materials/Fonts/Myriad/MyriadBlackThickOutline", false);

			// Maps EnzoBlackBlackThickOutline for the six locale codes. Each second argument, such
			// as HansSansKRBlackThickOutline for ko, must match a name registered in the block
			// just above.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlackThickOutline", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBlackThickOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlackThickOutline", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBlackThickOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlackThickOutline", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBlackThickOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlackThickOutline", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBlackThickOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlackThickOutline", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRBlackThickOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlackThickOutline", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadBlackThickOutline"));

			// Registers the Blue variants. For example, MyriadBlue resolves to
			// Materials/Fonts/Myriad/MyriadBlue, following the family-folder-then-name pattern.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoBlue", "Materials/Fonts/Meiryo/MeiryoBlue", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldBlue", "Materials/Fonts/HansSansBold/HansSansBoldBlue", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRBlue", "Materials/Fonts/HansSansKR/HansSansKRBlue", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadBlue", "Materials/Fonts/Myriad/MyriadBlue", false);

			// Maps EnzoBlackBlue per locale code. The ch and tw entries both point at
			// HansSansBoldBlue, so changing one without the other makes the two locales render
			// differently.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlue", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBlue"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlue", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBlue"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlue", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBlue"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlue", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBlue"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlue", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRBlue"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlue", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadBlue"));

			// Registers BlueBlackOutline, whose name joins the Blue and BlackOutline suffixes. It
			// is its own resource and does not combine those other two styles' entries.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoBlueBlackOutline", "Materials/Fonts/Meiryo/MeiryoBlueBlackOutline", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldBlueBlackOutline", "Materials/Fonts/HansSansBold/HansSansBoldBlueBlackOutline", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRBlueBlackOutline", "Materials/Fonts/HansSansKR/HansSansKRBlueBlackOutline", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadBlueBlackOutline", "Materials/Fonts/Myriad/MyriadBlueBlackOutline", false);

			// Maps EnzoBlackBlueBlackOutline. The ru and jp codes share MeiryoBlueBlackOutline,
			// and ko and ar each get their own family's variant.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlueBlackOutline", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBlueBlackOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlueBlackOutline", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBlueBlackOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlueBlackOutline", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBlueBlackOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlueBlackOutline", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBlueBlackOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlueBlackOutline", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRBlueBlackOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlueBlackOutline", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadBlueBlackOutline"));

			// Registers Bronze60. Bronze46 is registered separately in the second run, so the
			// numeric suffix is part of the name and has to be kept exactly.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoBronze60", "Materials/Fonts/Meiryo/MeiryoBronze60", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldBronze60", "Materials/Fonts/HansSansBold/HansSansBoldBronze60", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRBronze60", "Materials/Fonts/HansSansKR/HansSansKRBronze60", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadBronze60", "Materials/Fonts/Myriad/MyriadBronze60", false);

			// Maps EnzoBlackBronze60 for the six locale codes, each pointing at the Bronze60
			// resource of its family from the block above.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronze60", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBronze60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronze60", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBronze60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronze60", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBronze60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronze60", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBronze60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronze60", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRBronze60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronze60", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadBronze60"));

			// Registers the plain Gold style. It is the first of several Gold names: Gold26,
			// Gold60 and Gold75 follow here, and Gold46, GoldBack and GoldFront come in the second
			// run.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoGold", "Materials/Fonts/Meiryo/MeiryoGold", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldGold", "Materials/Fonts/HansSansBold/HansSansBoldGold", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRGold", "Materials/Fonts/HansSansKR/HansSansKRGold", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadGold", "Materials/Fonts/Myriad/MyriadGold", false);

			// Maps EnzoBlackGold. Because Gold prefixes many other keys, a find-and-replace on
			// "Gold" would also change those groups.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGold"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGold"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGold"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGold"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRGold"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadGold"));

			// Registers Gold26 for the four families. For example, HansSansBoldGold26 resolves to
			// Materials/Fonts/HansSansBold/HansSansBoldGold26.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoGold26", "Materials/Fonts/Meiryo/MeiryoGold26", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldGold26", "Materials/Fonts/HansSansBold/HansSansBoldGold26", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRGold26", "Materials/Fonts/HansSansKR/HansSansKRGold26", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadGold26", "Materials/Fonts/Myriad/MyriadGold26", false);

			// Maps EnzoBlackGold26. The second arguments here carry the 26 suffix, matching the
			// names registered just above rather than the plain Gold resources.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold26", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGold26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold26", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGold26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold26", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGold26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold26", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGold26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold26", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRGold26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold26", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadGold26"));

			// Registers Gold60, following the same four-family, name-equals-file pattern as the
			// other numbered Gold styles.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoGold60", "Materials/Fonts/Meiryo/MeiryoGold60", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldGold60", "Materials/Fonts/HansSansBold/HansSansBoldGold60", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRGold60", "Materials/Fonts/HansSansKR/HansSansKRGold60", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadGold60", "Materials/Fonts/Myriad/MyriadGold60", false);

			// Maps EnzoBlackGold60 for ru, jp, ch, tw, ko and ar. Only four distinct resources are
			// referenced, because two pairs of codes share a family.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold60", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGold60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold60", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGold60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold60", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGold60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold60", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGold60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold60", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRGold60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold60", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadGold60"));

			// Registers Gold75. This is the last numbered Gold style in the first run; Gold46
			// appears later, after the base group.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoGold75", "Materials/Fonts/Meiryo/MeiryoGold75", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldGold75", "Materials/Fonts/HansSansBold/HansSansBoldGold75", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRGold75", "Materials/Fonts/HansSansKR/HansSansKRGold75", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadGold75", "Materials/Fonts/Myriad/MyriadGold75", false);

			// Maps EnzoBlackGold75. The Myriad entry for ar uses MyriadGold75, and the other codes
			// follow the shared family mapping.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold75", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGold75"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold75", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGold75"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold75", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGold75"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold75", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGold75"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold75", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRGold75"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold75", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadGold75"));

			// Registers GoldRedOutline26. The numeric suffix sits after the outline part of the
			// name, unlike Gold26, so both forms must be spelled as written.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoGoldRedOutline26", "Materials/Fonts/Meiryo/MeiryoGoldRedOutline26", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldGoldRedOutline26", "Materials/Fonts/HansSansBold/HansSansBoldGoldRedOutline26", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRGoldRedOutline26", "Materials/Fonts/HansSansKR/HansSansKRGoldRedOutline26", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadGoldRedOutline26", "Materials/Fonts/Myriad/MyriadGoldRedOutline26", false);

			// Maps EnzoBlackGoldRedOutline26. Each struct's second argument repeats the full
			// suffix GoldRedOutline26 after the family name.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGoldRedOutline26", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGoldRedOutline26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGoldRedOutline26", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGoldRedOutline26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGoldRedOutline26", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGoldRedOutline26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGoldRedOutline26", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGoldRedOutline26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGoldRedOutline26", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRGoldRedOutline26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGoldRedOutline26", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadGoldRedOutline26"));

			// Registers GreenWhiteOutline32, one of two GreenWhiteOutline sizes registered next to
			// each other.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoGreenWhiteOutline32", "Materials/Fonts/Meiryo/MeiryoGreenWhiteOutline32", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldGreenWhiteOutline32", "Materials/Fonts/HansSansBold/HansSansBoldGreenWhiteOutline32", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRGreenWhiteOutline32", "Materials/Fonts/HansSansKR/HansSansKRGreenWhiteOutline32", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadGreenWhiteOutline32", "Materials/Fonts/Myriad/MyriadGreenWhiteOutline32", false);

			// Maps EnzoBlackGreenWhiteOutline32. The ko entry points at
			// HansSansKRGreenWhiteOutline32, and ch and tw share the HansSansBold variant.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGreenWhiteOutline32", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGreenWhiteOutline32"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGreenWhiteOutline32", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGreenWhiteOutline32"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGreenWhiteOutline32", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGreenWhiteOutline32"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGreenWhiteOutline32", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGreenWhiteOutline32"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGreenWhiteOutline32", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRGreenWhiteOutline32"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGreenWhiteOutline32", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadGreenWhiteOutline32"));

			// Registers GreenWhiteOutline60. It differs from the previous group only in its
			// numeric suffix, which is easy to miss when copying a group.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoGreenWhiteOutline60", "Materials/Fonts/Meiryo/MeiryoGreenWhiteOutline60", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldGreenWhiteOutline60", "Materials/Fonts/HansSansBold/HansSansBoldGreenWhiteOutline60", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRGreenWhiteOutline60", "Materials/Fonts/HansSansKR/HansSansKRGreenWhiteOutline60", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadGreenWhiteOutline60", "Materials/Fonts/Myriad/MyriadGreenWhiteOutline60", false);

			// Maps EnzoBlackGreenWhiteOutline60. Each second argument must end in 60, not 32, to
			// match the block just above.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGreenWhiteOutline60", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGreenWhiteOutline60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGreenWhiteOutline60", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGreenWhiteOutline60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGreenWhiteOutline60", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGreenWhiteOutline60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGreenWhiteOutline60", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGreenWhiteOutline60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGreenWhiteOutline60", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRGreenWhiteOutline60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGreenWhiteOutline60", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadGreenWhiteOutline60"));

			// Registers MainMenuImage. For example, MeiryoMainMenuImage resolves to
			// Materials/Fonts/Meiryo/MeiryoMainMenuImage.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoMainMenuImage", "Materials/Fonts/Meiryo/MeiryoMainMenuImage", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldMainMenuImage", "Materials/Fonts/HansSansBold/HansSansBoldMainMenuImage", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRMainMenuImage", "Materials/Fonts/HansSansKR/HansSansKRMainMenuImage", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadMainMenuImage", "Materials/Fonts/Myriad/MyriadMainMenuImage", false);

			// Maps EnzoBlackMainMenuImage for the six locale codes, using the family assignment
			// shared by every group.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMainMenuImage", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoMainMenuImage"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMainMenuImage", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoMainMenuImage"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMainMenuImage", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldMainMenuImage"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMainMenuImage", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldMainMenuImage"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMainMenuImage", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRMainMenuImage"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMainMenuImage", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadMainMenuImage"));

			// Registers MainMenuPropertyBack. It shares the MainMenu prefix with the group above
			// but is a separate resource.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoMainMenuPropertyBack", "Materials/Fonts/Meiryo/MeiryoMainMenuPropertyBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldMainMenuPropertyBack", "Materials/Fonts/HansSansBold/HansSansBoldMainMenuPropertyBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRMainMenuPropertyBack", "Materials/Fonts/HansSansKR/HansSansKRMainMenuPropertyBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadMainMenuPropertyBack", "Materials/Fonts/Myriad/MyriadMainMenuPropertyBack", false);

			// Maps EnzoBlackMainMenuPropertyBack. The ar entry uses MyriadMainMenuPropertyBack,
			// and the other five codes reuse three families.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMainMenuPropertyBack", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoMainMenuPropertyBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMainMenuPropertyBack", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoMainMenuPropertyBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMainMenuPropertyBack", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldMainMenuPropertyBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMainMenuPropertyBack", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldMainMenuPropertyBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMainMenuPropertyBack", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRMainMenuPropertyBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMainMenuPropertyBack", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadMainMenuPropertyBack"));

			// Registers MilkyWhite26, the first of six MilkyWhite groups. Two of them have no
			// Outline in the name, and four do.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoMilkyWhite26", "Materials/Fonts/Meiryo/MeiryoMilkyWhite26", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldMilkyWhite26", "Materials/Fonts/HansSansBold/HansSansBoldMilkyWhite26", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRMilkyWhite26", "Materials/Fonts/HansSansKR/HansSansKRMilkyWhite26", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadMilkyWhite26", "Materials/Fonts/Myriad/MyriadMilkyWhite26", false);

			// Maps EnzoBlackMilkyWhite26. Each second argument lacks the word Outline, which
			// distinguishes it from EnzoBlackMilkyWhiteOutline26 further down.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhite26", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoMilkyWhite26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhite26", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoMilkyWhite26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhite26", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldMilkyWhite26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhite26", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldMilkyWhite26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhite26", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRMilkyWhite26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhite26", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadMilkyWhite26"));

			// Registers MilkyWhite46 for the four families, with each path built from the family
			// folder plus the same name.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoMilkyWhite46", "Materials/Fonts/Meiryo/MeiryoMilkyWhite46", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldMilkyWhite46", "Materials/Fonts/HansSansBold/HansSansBoldMilkyWhite46", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRMilkyWhite46", "Materials/Fonts/HansSansKR/HansSansKRMilkyWhite46", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadMilkyWhite46", "Materials/Fonts/Myriad/MyriadMilkyWhite46", false);

			// Maps EnzoBlackMilkyWhite46. The ru and jp codes share MeiryoMilkyWhite46.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhite46", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoMilkyWhite46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhite46", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoMilkyWhite46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhite46", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldMilkyWhite46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhite46", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldMilkyWhite46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhite46", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRMilkyWhite46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhite46", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadMilkyWhite46"));

			// Registers MilkyWhiteOutline26. It pairs with MilkyWhite26 by suffix, but it is
			// registered under a different name and path.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoMilkyWhiteOutline26", "Materials/Fonts/Meiryo/MeiryoMilkyWhiteOutline26", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldMilkyWhiteOutline26", "Materials/Fonts/HansSansBold/HansSansBoldMilkyWhiteOutline26", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRMilkyWhiteOutline26", "Materials/Fonts/HansSansKR/HansSansKRMilkyWhiteOutline26", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadMilkyWhiteOutline26", "Materials/Fonts/Myriad/MyriadMilkyWhiteOutline26", false);

			// Maps EnzoBlackMilkyWhiteOutline26. Pointing this key at a MilkyWhite26 resource by
			// mistake would still be a name registered earlier in this method, so check the
			// Outline part of each second argument.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline26", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoMilkyWhiteOutline26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline26", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoMilkyWhiteOutline26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline26", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldMilkyWhiteOutline26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline26", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldMilkyWhiteOutline26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline26", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRMilkyWhiteOutline26"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline26", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadMilkyWhiteOutline26"));

			// Registers MilkyWhiteOutline46, following the four-family pattern.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoMilkyWhiteOutline46", "Materials/Fonts/Meiryo/MeiryoMilkyWhiteOutline46", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldMilkyWhiteOutline46", "Materials/Fonts/HansSansBold/HansSansBoldMilkyWhiteOutline46", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRMilkyWhiteOutline46", "Materials/Fonts/HansSansKR/HansSansKRMilkyWhiteOutline46", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadMilkyWhiteOutline46", "Materials/Fonts/Myriad/MyriadMilkyWhiteOutline46", false);

			// Maps EnzoBlackMilkyWhiteOutline46. The ch and tw codes share
			// HansSansBoldMilkyWhiteOutline46.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline46", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoMilkyWhiteOutline46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline46", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoMilkyWhiteOutline46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline46", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldMilkyWhiteOutline46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline46", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldMilkyWhiteOutline46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline46", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRMilkyWhiteOutline46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline46", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadMilkyWhiteOutline46"));

			// Registers MilkyWhiteOutline60. This numbered Outline variant has no MilkyWhite
			// counterpart without Outline here.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoMilkyWhiteOutline60", "Materials/Fonts/Meiryo/MeiryoMilkyWhiteOutline60", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldMilkyWhiteOutline60", "Materials/Fonts/HansSansBold/HansSansBoldMilkyWhiteOutline60", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRMilkyWhiteOutline60", "Materials/Fonts/HansSansKR/HansSansKRMilkyWhiteOutline60", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadMilkyWhiteOutline60", "Materials/Fonts/Myriad/MyriadMilkyWhiteOutline60", false);

			// Maps EnzoBlackMilkyWhiteOutline60 for the six locale codes, each ending in the same
			// suffix as the resources above.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline60", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoMilkyWhiteOutline60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline60", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoMilkyWhiteOutline60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline60", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldMilkyWhiteOutline60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline60", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldMilkyWhiteOutline60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline60", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRMilkyWhiteOutline60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline60", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadMilkyWhiteOutline60"));

			// Registers MilkyWhiteOutline75, the last of the MilkyWhite groups.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoMilkyWhiteOutline75", "Materials/Fonts/Meiryo/MeiryoMilkyWhiteOutline75", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldMilkyWhiteOutline75", "Materials/Fonts/HansSansBold/HansSansBoldMilkyWhiteOutline75", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRMilkyWhiteOutline75", "Materials/Fonts/HansSansKR/HansSansKRMilkyWhiteOutline75", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadMilkyWhiteOutline75", "Materials/Fonts/Myriad/MyriadMilkyWhiteOutline75", false);

			// Maps EnzoBlackMilkyWhiteOutline75. The ko entry uses HansSansKRMilkyWhiteOutline75,
			// and ar uses MyriadMilkyWhiteOutline75.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline75", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoMilkyWhiteOutline75"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline75", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoMilkyWhiteOutline75"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline75", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldMilkyWhiteOutline75"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline75", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldMilkyWhiteOutline75"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline75", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRMilkyWhiteOutline75"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackMilkyWhiteOutline75", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadMilkyWhiteOutline75"));

			// Registers the plain Puzzle style. It is the first of a Puzzle, PuzzleBack and
			// PuzzleFront trio, a pattern that Race and Survival repeat.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoPuzzle", "Materials/Fonts/Meiryo/MeiryoPuzzle", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldPuzzle", "Materials/Fonts/HansSansBold/HansSansBoldPuzzle", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRPuzzle", "Materials/Fonts/HansSansKR/HansSansKRPuzzle", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadPuzzle", "Materials/Fonts/Myriad/MyriadPuzzle", false);

			// Maps EnzoBlackPuzzle. Its second arguments have no Back or Front suffix.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackPuzzle", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoPuzzle"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackPuzzle", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoPuzzle"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackPuzzle", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldPuzzle"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackPuzzle", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldPuzzle"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackPuzzle", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRPuzzle"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackPuzzle", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadPuzzle"));

			// Registers PuzzleBack. For example, MyriadPuzzleBack resolves to
			// Materials/Fonts/Myriad/MyriadPuzzleBack.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoPuzzleBack", "Materials/Fonts/Meiryo/MeiryoPuzzleBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldPuzzleBack", "Materials/Fonts/HansSansBold/HansSansBoldPuzzleBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRPuzzleBack", "Materials/Fonts/HansSansKR/HansSansKRPuzzleBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadPuzzleBack", "Materials/Fonts/Myriad/MyriadPuzzleBack", false);

			// Maps EnzoBlackPuzzleBack, each entry pointing at the PuzzleBack resource of its
			// family.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackPuzzleBack", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoPuzzleBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackPuzzleBack", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoPuzzleBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackPuzzleBack", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldPuzzleBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackPuzzleBack", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldPuzzleBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackPuzzleBack", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRPuzzleBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackPuzzleBack", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadPuzzleBack"));

			// Registers PuzzleFront, which completes the Puzzle trio.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoPuzzleFront", "Materials/Fonts/Meiryo/MeiryoPuzzleFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldPuzzleFront", "Materials/Fonts/HansSansBold/HansSansBoldPuzzleFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRPuzzleFront", "Materials/Fonts/HansSansKR/HansSansKRPuzzleFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadPuzzleFront", "Materials/Fonts/Myriad/MyriadPuzzleFront", false);

			// Maps EnzoBlackPuzzleFront. The ru and jp codes share MeiryoPuzzleFront.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackPuzzleFront", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoPuzzleFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackPuzzleFront", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoPuzzleFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackPuzzleFront", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldPuzzleFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackPuzzleFront", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldPuzzleFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackPuzzleFront", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRPuzzleFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackPuzzleFront", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadPuzzleFront"));

			// Registers the plain Race style, the first of the Race, RaceBack and RaceFront trio.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoRace", "Materials/Fonts/Meiryo/MeiryoRace", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldRace", "Materials/Fonts/HansSansBold/HansSansBoldRace", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRRace", "Materials/Fonts/HansSansKR/HansSansKRRace", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadRace", "Materials/Fonts/Myriad/MyriadRace", false);

			// Maps EnzoBlackRace for the six locale codes, using the shared family assignment.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRace", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRace"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRace", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRace"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRace", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRace"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRace", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRace"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRace", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRRace"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRace", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadRace"));

			// Registers RaceBack for the four families.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoRaceBack", "Materials/Fonts/Meiryo/MeiryoRaceBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldRaceBack", "Materials/Fonts/HansSansBold/HansSansBoldRaceBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRRaceBack", "Materials/Fonts/HansSansKR/HansSansKRRaceBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadRaceBack", "Materials/Fonts/Myriad/MyriadRaceBack", false);

			// Maps EnzoBlackRaceBack. The ch and tw codes both use HansSansBoldRaceBack.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRaceBack", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRaceBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRaceBack", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRaceBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRaceBack", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRaceBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRaceBack", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRaceBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRaceBack", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRRaceBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRaceBack", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadRaceBack"));

			// Registers RaceFront, which completes the Race trio.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoRaceFront", "Materials/Fonts/Meiryo/MeiryoRaceFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldRaceFront", "Materials/Fonts/HansSansBold/HansSansBoldRaceFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRRaceFront", "Materials/Fonts/HansSansKR/HansSansKRRaceFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadRaceFront", "Materials/Fonts/Myriad/MyriadRaceFront", false);

			// Maps EnzoBlackRaceFront. Each second argument keeps the Front suffix from the block
			// above.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRaceFront", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRaceFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRaceFront", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRaceFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRaceFront", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRaceFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRaceFront", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRaceFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRaceFront", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRRaceFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRaceFront", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadRaceFront"));

			// Registers the plain Red style. Red32, Red60 and Red75 follow, and Red46, RedBack and
			// RedFront come in the second run.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoRed", "Materials/Fonts/Meiryo/MeiryoRed", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldRed", "Materials/Fonts/HansSansBold/HansSansBoldRed", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRRed", "Materials/Fonts/HansSansKR/HansSansKRRed", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadRed", "Materials/Fonts/Myriad/MyriadRed", false);

			// Maps EnzoBlackRed. Like Gold, Red prefixes many other keys, including RedOuterGlow
			// and the GoldRedOutline26 key.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRed"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRed"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRed"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRed"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRRed"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadRed"));

			// Registers Red32. For example, HansSansKRRed32 resolves to
			// Materials/Fonts/HansSansKR/HansSansKRRed32.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoRed32", "Materials/Fonts/Meiryo/MeiryoRed32", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldRed32", "Materials/Fonts/HansSansBold/HansSansBoldRed32", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRRed32", "Materials/Fonts/HansSansKR/HansSansKRRed32", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadRed32", "Materials/Fonts/Myriad/MyriadRed32", false);

			// Maps EnzoBlackRed32, each code pointing at its family's Red32 resource.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed32", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRed32"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed32", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRed32"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed32", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRed32"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed32", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRed32"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed32", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRRed32"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed32", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadRed32"));

			// Registers Red60 for the four families.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoRed60", "Materials/Fonts/Meiryo/MeiryoRed60", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldRed60", "Materials/Fonts/HansSansBold/HansSansBoldRed60", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRRed60", "Materials/Fonts/HansSansKR/HansSansKRRed60", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadRed60", "Materials/Fonts/Myriad/MyriadRed60", false);

			// Maps EnzoBlackRed60. The ar entry uses MyriadRed60.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed60", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRed60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed60", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRed60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed60", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRed60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed60", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRed60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed60", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRRed60"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed60", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadRed60"));

			// Registers Red75, the last numbered Red style in the first run.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoRed75", "Materials/Fonts/Meiryo/MeiryoRed75", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldRed75", "Materials/Fonts/HansSansBold/HansSansBoldRed75", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRRed75", "Materials/Fonts/HansSansKR/HansSansKRRed75", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadRed75", "Materials/Fonts/Myriad/MyriadRed75", false);

			// Maps EnzoBlackRed75. The ru and jp codes share MeiryoRed75.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed75", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRed75"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed75", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRed75"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed75", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRed75"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed75", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRed75"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed75", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRRed75"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed75", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadRed75"));

			// Registers RedOuterGlow, the only style in this method whose name includes OuterGlow.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoRedOuterGlow", "Materials/Fonts/Meiryo/MeiryoRedOuterGlow", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldRedOuterGlow", "Materials/Fonts/HansSansBold/HansSansBoldRedOuterGlow", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRRedOuterGlow", "Materials/Fonts/HansSansKR/HansSansKRRedOuterGlow", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadRedOuterGlow", "Materials/Fonts/Myriad/MyriadRedOuterGlow", false);

			// Maps EnzoBlackRedOuterGlow for the six locale codes, each pointing at its family's
			// RedOuterGlow resource.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRedOuterGlow", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRedOuterGlow"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRedOuterGlow", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRedOuterGlow"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRedOuterGlow", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRedOuterGlow"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRedOuterGlow", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRedOuterGlow"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRedOuterGlow", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRRedOuterGlow"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRedOuterGlow", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadRedOuterGlow"));

			// Registers Silver46. SilverNoOutline follows, and SilverBack and SilverFront come at
			// the end of the second run.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoSilver46", "Materials/Fonts/Meiryo/MeiryoSilver46", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldSilver46", "Materials/Fonts/HansSansBold/HansSansBoldSilver46", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRSilver46", "Materials/Fonts/HansSansKR/HansSansKRSilver46", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadSilver46", "Materials/Fonts/Myriad/MyriadSilver46", false);

			// Maps EnzoBlackSilver46. The ch and tw codes share HansSansBoldSilver46.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilver46", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoSilver46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilver46", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoSilver46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilver46", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldSilver46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilver46", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldSilver46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilver46", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRSilver46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilver46", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadSilver46"));

			// Registers SilverNoOutline. For example, MeiryoSilverNoOutline resolves to
			// Materials/Fonts/Meiryo/MeiryoSilverNoOutline.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoSilverNoOutline", "Materials/Fonts/Meiryo/MeiryoSilverNoOutline", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldSilverNoOutline", "Materials/Fonts/HansSansBold/HansSansBoldSilverNoOutline", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRSilverNoOutline", "Materials/Fonts/HansSansKR/HansSansKRSilverNoOutline", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadSilverNoOutline", "Materials/Fonts/Myriad/MyriadSilverNoOutline", false);

			// Maps EnzoBlackSilverNoOutline. The ko entry uses HansSansKRSilverNoOutline.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilverNoOutline", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoSilverNoOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilverNoOutline", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoSilverNoOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilverNoOutline", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldSilverNoOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilverNoOutline", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldSilverNoOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilverNoOutline", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRSilverNoOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilverNoOutline", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadSilverNoOutline"));

			// Registers SmallGoldBack. It is a separate name from GoldBack in the second run,
			// despite the shared ending.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoSmallGoldBack", "Materials/Fonts/Meiryo/MeiryoSmallGoldBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldSmallGoldBack", "Materials/Fonts/HansSansBold/HansSansBoldSmallGoldBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRSmallGoldBack", "Materials/Fonts/HansSansKR/HansSansKRSmallGoldBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadSmallGoldBack", "Materials/Fonts/Myriad/MyriadSmallGoldBack", false);

			// Maps EnzoBlackSmallGoldBack. Each second argument keeps the Small prefix, so it
			// matches this group rather than GoldBack.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSmallGoldBack", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoSmallGoldBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSmallGoldBack", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoSmallGoldBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSmallGoldBack", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldSmallGoldBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSmallGoldBack", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldSmallGoldBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSmallGoldBack", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRSmallGoldBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSmallGoldBack", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadSmallGoldBack"));

			// Registers the plain Survival style, the first of the Survival, SurvivalBack and
			// SurvivalFront trio.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoSurvival", "Materials/Fonts/Meiryo/MeiryoSurvival", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldSurvival", "Materials/Fonts/HansSansBold/HansSansBoldSurvival", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRSurvival", "Materials/Fonts/HansSansKR/HansSansKRSurvival", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadSurvival", "Materials/Fonts/Myriad/MyriadSurvival", false);

			// Maps EnzoBlackSurvival for the six locale codes, using the shared family assignment.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSurvival", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoSurvival"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSurvival", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoSurvival"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSurvival", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldSurvival"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSurvival", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldSurvival"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSurvival", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRSurvival"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSurvival", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadSurvival"));

			// Registers SurvivalBack for the four families.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoSurvivalBack", "Materials/Fonts/Meiryo/MeiryoSurvivalBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldSurvivalBack", "Materials/Fonts/HansSansBold/HansSansBoldSurvivalBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRSurvivalBack", "Materials/Fonts/HansSansKR/HansSansKRSurvivalBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadSurvivalBack", "Materials/Fonts/Myriad/MyriadSurvivalBack", false);

			// Maps EnzoBlackSurvivalBack. The ar entry uses MyriadSurvivalBack.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSurvivalBack", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoSurvivalBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSurvivalBack", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoSurvivalBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSurvivalBack", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldSurvivalBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSurvivalBack", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldSurvivalBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSurvivalBack", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRSurvivalBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSurvivalBack", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadSurvivalBack"));

			// Registers SurvivalFront, which completes the Survival trio.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoSurvivalFront", "Materials/Fonts/Meiryo/MeiryoSurvivalFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldSurvivalFront", "Materials/Fonts/HansSansBold/HansSansBoldSurvivalFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRSurvivalFront", "Materials/Fonts/HansSansKR/HansSansKRSurvivalFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadSurvivalFront", "Materials/Fonts/Myriad/MyriadSurvivalFront", false);

			// Maps EnzoBlackSurvivalFront. The ru and jp codes share MeiryoSurvivalFront.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSurvivalFront", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoSurvivalFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSurvivalFront", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoSurvivalFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSurvivalFront", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldSurvivalFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSurvivalFront", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldSurvivalFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSurvivalFront", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRSurvivalFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSurvivalFront", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadSurvivalFront"));

			// Registers the plain White style. It is distinct from BasicWhite and the MilkyWhite
			// styles, which only contain White within a longer name.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoWhite", "Materials/Fonts/Meiryo/MeiryoWhite", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldWhite", "Materials/Fonts/HansSansBold/HansSansBoldWhite", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRWhite", "Materials/Fonts/HansSansKR/HansSansKRWhite", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadWhite", "Materials/Fonts/Myriad/MyriadWhite", false);

			// Maps EnzoBlackWhite, each code pointing at its family's White resource.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhite", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoWhite"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhite", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoWhite"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhite", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldWhite"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhite", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldWhite"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhite", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRWhite"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhite", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadWhite"));

			// Registers White32. For example, MyriadWhite32 resolves to
			// Materials/Fonts/Myriad/MyriadWhite32.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoWhite32", "Materials/Fonts/Meiryo/MeiryoWhite32", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldWhite32", "Materials/Fonts/HansSansBold/HansSansBoldWhite32", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRWhite32", "Materials/Fonts/HansSansKR/HansSansKRWhite32", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadWhite32", "Materials/Fonts/Myriad/MyriadWhite32", false);

			// Maps EnzoBlackWhite32. The ch and tw codes share HansSansBoldWhite32.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhite32", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoWhite32"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhite32", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoWhite32"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhite32", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldWhite32"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhite32", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldWhite32"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhite32", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRWhite32"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhite32", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadWhite32"));

			// Registers White46 for the four families.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoWhite46", "Materials/Fonts/Meiryo/MeiryoWhite46", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldWhite46", "Materials/Fonts/HansSansBold/HansSansBoldWhite46", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRWhite46", "Materials/Fonts/HansSansKR/HansSansKRWhite46", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadWhite46", "Materials/Fonts/Myriad/MyriadWhite46", false);

			// Maps EnzoBlackWhite46. The ko entry uses HansSansKRWhite46.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhite46", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoWhite46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhite46", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoWhite46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhite46", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldWhite46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhite46", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldWhite46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhite46", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRWhite46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhite46", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadWhite46"));

			// Registers WhiteBack, which pairs with WhiteFront below in the same Back and Front
			// pattern used elsewhere.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoWhiteBack", "Materials/Fonts/Meiryo/MeiryoWhiteBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldWhiteBack", "Materials/Fonts/HansSansBold/HansSansBoldWhiteBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRWhiteBack", "Materials/Fonts/HansSansKR/HansSansKRWhiteBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadWhiteBack", "Materials/Fonts/Myriad/MyriadWhiteBack", false);

			// Maps EnzoBlackWhiteBack for the six locale codes.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhiteBack", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoWhiteBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhiteBack", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoWhiteBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhiteBack", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldWhiteBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhiteBack", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldWhiteBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhiteBack", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRWhiteBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhiteBack", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadWhiteBack"));

			// Registers WhiteFront for the four families.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoWhiteFront", "Materials/Fonts/Meiryo/MeiryoWhiteFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldWhiteFront", "Materials/Fonts/HansSansBold/HansSansBoldWhiteFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRWhiteFront", "Materials/Fonts/HansSansKR/HansSansKRWhiteFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadWhiteFront", "Materials/Fonts/Myriad/MyriadWhiteFront", false);

			// Maps EnzoBlackWhiteFront. Each second argument keeps the Front suffix from the block
			// above.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhiteFront", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoWhiteFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhiteFront", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoWhiteFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhiteFront", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldWhiteFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhiteFront", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldWhiteFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhiteFront", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRWhiteFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackWhiteFront", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadWhiteFront"));

			// Registers YellowOrange, the last style of the first alphabetical run.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoYellowOrange", "Materials/Fonts/Meiryo/MeiryoYellowOrange", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldYellowOrange", "Materials/Fonts/HansSansBold/HansSansBoldYellowOrange", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRYellowOrange", "Materials/Fonts/HansSansKR/HansSansKRYellowOrange", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadYellowOrange", "Materials/Fonts/Myriad/MyriadYellowOrange", false);

			// Maps EnzoBlackYellowOrange. The ar entry uses MyriadYellowOrange.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackYellowOrange", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoYellowOrange"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackYellowOrange", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoYellowOrange"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackYellowOrange", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldYellowOrange"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackYellowOrange", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldYellowOrange"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackYellowOrange", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRYellowOrange"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackYellowOrange", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadYellowOrange"));

			// Registers the base group, whose style suffix is empty. The resource names are the
			// bare family names, so Meiryo resolves to Materials/Fonts/Meiryo/Meiryo.
			Singleton<ResourceManager>.instance.RegisterResource("Meiryo", "Materials/Fonts/Meiryo/Meiryo", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBold", "Materials/Fonts/HansSansBold/HansSansBold", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKR", "Materials/Fonts/HansSansKR/HansSansKR", false);
			Singleton<ResourceManager>.instance.RegisterResource("Myriad", "Materials/Fonts/Myriad/Myriad", false);

			// Maps the bare EnzoBlack key. The key and the second arguments carry no style suffix,
			// so ch and tw point at the resource named simply HansSansBold.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlack", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "Meiryo"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlack", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "Meiryo"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlack", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBold"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlack", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBold"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlack", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKR"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlack", "ar", new FontReplacementStruct("FONTS_MYRIAD", "Myriad"));

			// Registers BasicWhite, the first style of the second alphabetical run.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoBasicWhite", "Materials/Fonts/Meiryo/MeiryoBasicWhite", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldBasicWhite", "Materials/Fonts/HansSansBold/HansSansBoldBasicWhite", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRBasicWhite", "Materials/Fonts/HansSansKR/HansSansKRBasicWhite", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadBasicWhite", "Materials/Fonts/Myriad/MyriadBasicWhite", false);

			// Maps EnzoBlackBasicWhite. Its second arguments carry the Basic prefix, so they match
			// this group rather than the plain White resources.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBasicWhite", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBasicWhite"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBasicWhite", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBasicWhite"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBasicWhite", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBasicWhite"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBasicWhite", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBasicWhite"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBasicWhite", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRBasicWhite"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBasicWhite", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadBasicWhite"));

			// Registers BlackOutline. Note that the key built from it, EnzoBlackBlackOutline,
			// repeats the word Black.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoBlackOutline", "Materials/Fonts/Meiryo/MeiryoBlackOutline", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldBlackOutline", "Materials/Fonts/HansSansBold/HansSansBoldBlackOutline", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRBlackOutline", "Materials/Fonts/HansSansKR/HansSansKRBlackOutline", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadBlackOutline", "Materials/Fonts/Myriad/MyriadBlackOutline", false);

			// Maps EnzoBlackBlackOutline. This key is distinct from both EnzoBlackBlack and
			// EnzoBlackBlackThickOutline.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlackOutline", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBlackOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlackOutline", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBlackOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlackOutline", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBlackOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlackOutline", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBlackOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlackOutline", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRBlackOutline"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBlackOutline", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadBlackOutline"));

			// Registers Bronze46 for the four families, alongside the Bronze60 group in the first
			// run.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoBronze46", "Materials/Fonts/Meiryo/MeiryoBronze46", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldBronze46", "Materials/Fonts/HansSansBold/HansSansBoldBronze46", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRBronze46", "Materials/Fonts/HansSansKR/HansSansKRBronze46", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadBronze46", "Materials/Fonts/Myriad/MyriadBronze46", false);

			// Maps EnzoBlackBronze46. The ru and jp codes share MeiryoBronze46.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronze46", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBronze46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronze46", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBronze46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronze46", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBronze46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronze46", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBronze46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronze46", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRBronze46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronze46", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadBronze46"));

			// Registers BronzeBack, which pairs with BronzeFront below.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoBronzeBack", "Materials/Fonts/Meiryo/MeiryoBronzeBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldBronzeBack", "Materials/Fonts/HansSansBold/HansSansBoldBronzeBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRBronzeBack", "Materials/Fonts/HansSansKR/HansSansKRBronzeBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadBronzeBack", "Materials/Fonts/Myriad/MyriadBronzeBack", false);

			// Maps EnzoBlackBronzeBack for the six locale codes.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronzeBack", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBronzeBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronzeBack", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBronzeBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronzeBack", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBronzeBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronzeBack", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBronzeBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronzeBack", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRBronzeBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronzeBack", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadBronzeBack"));

			// Registers BronzeFront. For example, HansSansBoldBronzeFront resolves to
			// Materials/Fonts/HansSansBold/HansSansBoldBronzeFront.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoBronzeFront", "Materials/Fonts/Meiryo/MeiryoBronzeFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldBronzeFront", "Materials/Fonts/HansSansBold/HansSansBoldBronzeFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRBronzeFront", "Materials/Fonts/HansSansKR/HansSansKRBronzeFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadBronzeFront", "Materials/Fonts/Myriad/MyriadBronzeFront", false);

			// Maps EnzoBlackBronzeFront. The ko entry uses HansSansKRBronzeFront.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronzeFront", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBronzeFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronzeFront", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoBronzeFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronzeFront", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBronzeFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronzeFront", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldBronzeFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronzeFront", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRBronzeFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackBronzeFront", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadBronzeFront"));

			// Registers Gold46, the numbered Gold style that sits in the second run rather than
			// beside Gold26 and Gold60.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoGold46", "Materials/Fonts/Meiryo/MeiryoGold46", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldGold46", "Materials/Fonts/HansSansBold/HansSansBoldGold46", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRGold46", "Materials/Fonts/HansSansKR/HansSansKRGold46", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadGold46", "Materials/Fonts/Myriad/MyriadGold46", false);

			// Maps EnzoBlackGold46, each code pointing at its family's Gold46 resource.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold46", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGold46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold46", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGold46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold46", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGold46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold46", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGold46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold46", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRGold46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGold46", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadGold46"));

			// Registers GoldBack. SmallGoldBack in the first run is a different name.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoGoldBack", "Materials/Fonts/Meiryo/MeiryoGoldBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldGoldBack", "Materials/Fonts/HansSansBold/HansSansBoldGoldBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRGoldBack", "Materials/Fonts/HansSansKR/HansSansKRGoldBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadGoldBack", "Materials/Fonts/Myriad/MyriadGoldBack", false);

			// Maps EnzoBlackGoldBack. The ch and tw codes share HansSansBoldGoldBack.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGoldBack", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGoldBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGoldBack", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGoldBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGoldBack", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGoldBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGoldBack", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGoldBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGoldBack", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRGoldBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGoldBack", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadGoldBack"));

			// Registers GoldFront, which pairs with GoldBack above.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoGoldFront", "Materials/Fonts/Meiryo/MeiryoGoldFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldGoldFront", "Materials/Fonts/HansSansBold/HansSansBoldGoldFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRGoldFront", "Materials/Fonts/HansSansKR/HansSansKRGoldFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadGoldFront", "Materials/Fonts/Myriad/MyriadGoldFront", false);

			// Maps EnzoBlackGoldFront. The ar entry uses MyriadGoldFront.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGoldFront", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGoldFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGoldFront", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoGoldFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGoldFront", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGoldFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGoldFront", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldGoldFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGoldFront", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRGoldFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackGoldFront", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadGoldFront"));

			// Registers Rank1st01, the first of eight Rank groups. The Rank groups cover 1st to
			// 4th, each with 01 and 02 suffixes.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoRank1st01", "Materials/Fonts/Meiryo/MeiryoRank1st01", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldRank1st01", "Materials/Fonts/HansSansBold/HansSansBoldRank1st01", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRRank1st01", "Materials/Fonts/HansSansKR/HansSansKRRank1st01", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadRank1st01", "Materials/Fonts/Myriad/MyriadRank1st01", false);

			// Maps EnzoBlackRank1st01 for the six locale codes, using the shared family
			// assignment.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank1st01", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRank1st01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank1st01", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRank1st01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank1st01", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRank1st01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank1st01", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRank1st01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank1st01", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRRank1st01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank1st01", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadRank1st01"));

			// Registers Rank1st02, which differs from the group above only in its final digits.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoRank1st02", "Materials/Fonts/Meiryo/MeiryoRank1st02", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldRank1st02", "Materials/Fonts/HansSansBold/HansSansBoldRank1st02", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRRank1st02", "Materials/Fonts/HansSansKR/HansSansKRRank1st02", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadRank1st02", "Materials/Fonts/Myriad/MyriadRank1st02", false);

			// Maps EnzoBlackRank1st02. Each second argument has to end in 02 to match the block
			// above.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank1st02", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRank1st02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank1st02", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRank1st02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank1st02", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRank1st02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank1st02", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRank1st02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank1st02", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRRank1st02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank1st02", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadRank1st02"));

			// Registers Rank2nd01 for the four families.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoRank2nd01", "Materials/Fonts/Meiryo/MeiryoRank2nd01", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldRank2nd01", "Materials/Fonts/HansSansBold/HansSansBoldRank2nd01", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRRank2nd01", "Materials/Fonts/HansSansKR/HansSansKRRank2nd01", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadRank2nd01", "Materials/Fonts/Myriad/MyriadRank2nd01", false);

			// Maps EnzoBlackRank2nd01. The ru and jp codes share MeiryoRank2nd01.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank2nd01", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRank2nd01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank2nd01", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRank2nd01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank2nd01", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRank2nd01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank2nd01", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRank2nd01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank2nd01", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRRank2nd01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank2nd01", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadRank2nd01"));

			// Registers Rank2nd02. For example, MyriadRank2nd02 resolves to
			// Materials/Fonts/Myriad/MyriadRank2nd02.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoRank2nd02", "Materials/Fonts/Meiryo/MeiryoRank2nd02", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldRank2nd02", "Materials/Fonts/HansSansBold/HansSansBoldRank2nd02", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRRank2nd02", "Materials/Fonts/HansSansKR/HansSansKRRank2nd02", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadRank2nd02", "Materials/Fonts/Myriad/MyriadRank2nd02", false);

			// Maps EnzoBlackRank2nd02, each code pointing at its family's Rank2nd02 resource.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank2nd02", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRank2nd02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank2nd02", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRank2nd02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank2nd02", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRank2nd02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank2nd02", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRank2nd02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank2nd02", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRRank2nd02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank2nd02", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadRank2nd02"));

			// Registers Rank3rd01 for the four families.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoRank3rd01", "Materials/Fonts/Meiryo/MeiryoRank3rd01", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldRank3rd01", "Materials/Fonts/HansSansBold/HansSansBoldRank3rd01", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRRank3rd01", "Materials/Fonts/HansSansKR/HansSansKRRank3rd01", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadRank3rd01", "Materials/Fonts/Myriad/MyriadRank3rd01", false);

			// Maps EnzoBlackRank3rd01. The ko entry uses HansSansKRRank3rd01.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank3rd01", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRank3rd01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank3rd01", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRank3rd01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank3rd01", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRank3rd01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank3rd01", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRank3rd01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank3rd01", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRRank3rd01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank3rd01", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadRank3rd01"));

			// Registers Rank3rd02, following the same pattern as the other Rank groups.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoRank3rd02", "Materials/Fonts/Meiryo/MeiryoRank3rd02", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldRank3rd02", "Materials/Fonts/HansSansBold/HansSansBoldRank3rd02", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRRank3rd02", "Materials/Fonts/HansSansKR/HansSansKRRank3rd02", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadRank3rd02", "Materials/Fonts/Myriad/MyriadRank3rd02", false);

			// Maps EnzoBlackRank3rd02. The ch and tw codes share HansSansBoldRank3rd02.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank3rd02", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRank3rd02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank3rd02", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRank3rd02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank3rd02", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRank3rd02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank3rd02", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRank3rd02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank3rd02", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRRank3rd02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank3rd02", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadRank3rd02"));

			// Registers Rank4th01 for the four families.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoRank4th01", "Materials/Fonts/Meiryo/MeiryoRank4th01", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldRank4th01", "Materials/Fonts/HansSansBold/HansSansBoldRank4th01", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRRank4th01", "Materials/Fonts/HansSansKR/HansSansKRRank4th01", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadRank4th01", "Materials/Fonts/Myriad/MyriadRank4th01", false);

			// Maps EnzoBlackRank4th01 for the six locale codes.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank4th01", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRank4th01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank4th01", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRank4th01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank4th01", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRank4th01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank4th01", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRank4th01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank4th01", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRRank4th01"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank4th01", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadRank4th01"));

			// Registers Rank4th02, the last of the eight Rank groups.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoRank4th02", "Materials/Fonts/Meiryo/MeiryoRank4th02", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldRank4th02", "Materials/Fonts/HansSansBold/HansSansBoldRank4th02", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRRank4th02", "Materials/Fonts/HansSansKR/HansSansKRRank4th02", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadRank4th02", "Materials/Fonts/Myriad/MyriadRank4th02", false);

			// Maps EnzoBlackRank4th02. The ar entry uses MyriadRank4th02.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank4th02", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRank4th02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank4th02", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRank4th02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank4th02", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRank4th02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank4th02", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRank4th02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank4th02", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRRank4th02"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRank4th02", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadRank4th02"));

			// Registers Red46, the numbered Red style in the second run, separate from Red32,
			// Red60 and Red75.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoRed46", "Materials/Fonts/Meiryo/MeiryoRed46", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldRed46", "Materials/Fonts/HansSansBold/HansSansBoldRed46", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRRed46", "Materials/Fonts/HansSansKR/HansSansKRRed46", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadRed46", "Materials/Fonts/Myriad/MyriadRed46", false);

			// Maps EnzoBlackRed46, each code pointing at its family's Red46 resource.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed46", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRed46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed46", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRed46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed46", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRed46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed46", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRed46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed46", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRRed46"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRed46", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadRed46"));

			// Registers RedBack, which pairs with RedFront below.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoRedBack", "Materials/Fonts/Meiryo/MeiryoRedBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldRedBack", "Materials/Fonts/HansSansBold/HansSansBoldRedBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRRedBack", "Materials/Fonts/HansSansKR/HansSansKRRedBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadRedBack", "Materials/Fonts/Myriad/MyriadRedBack", false);

			// Maps EnzoBlackRedBack. The ru and jp codes share MeiryoRedBack.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRedBack", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRedBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRedBack", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRedBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRedBack", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRedBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRedBack", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRedBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRedBack", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRRedBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRedBack", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadRedBack"));

			// Registers RedFront for the four families.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoRedFront", "Materials/Fonts/Meiryo/MeiryoRedFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldRedFront", "Materials/Fonts/HansSansBold/HansSansBoldRedFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRRedFront", "Materials/Fonts/HansSansKR/HansSansKRRedFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadRedFront", "Materials/Fonts/Myriad/MyriadRedFront", false);

			// Maps EnzoBlackRedFront. Each second argument keeps the Front suffix from the block
			// above.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRedFront", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRedFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRedFront", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoRedFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRedFront", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRedFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRedFront", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldRedFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRedFront", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRRedFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackRedFront", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadRedFront"));

			// Registers SilverBack, which pairs with SilverFront below.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoSilverBack", "Materials/Fonts/Meiryo/MeiryoSilverBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldSilverBack", "Materials/Fonts/HansSansBold/HansSansBoldSilverBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRSilverBack", "Materials/Fonts/HansSansKR/HansSansKRSilverBack", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadSilverBack", "Materials/Fonts/Myriad/MyriadSilverBack", false);

			// Maps EnzoBlackSilverBack. The ko entry uses HansSansKRSilverBack.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilverBack", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoSilverBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilverBack", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoSilverBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilverBack", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldSilverBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilverBack", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldSilverBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilverBack", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRSilverBack"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilverBack", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadSilverBack"));

			// Registers SilverFront, the final style group. For example, MeiryoSilverFront
			// resolves to Materials/Fonts/Meiryo/MeiryoSilverFront.
			Singleton<ResourceManager>.instance.RegisterResource("MeiryoSilverFront", "Materials/Fonts/Meiryo/MeiryoSilverFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansBoldSilverFront", "Materials/Fonts/HansSansBold/HansSansBoldSilverFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("HansSansKRSilverFront", "Materials/Fonts/HansSansKR/HansSansKRSilverFront", false);
			Singleton<ResourceManager>.instance.RegisterResource("MyriadSilverFront", "Materials/Fonts/Myriad/MyriadSilverFront", false);

			// Maps EnzoBlackSilverFront. This is the last of the 390 replacement registrations
			// made before completion is signalled.
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilverFront", "ru", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoSilverFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilverFront", "jp", new FontReplacementStruct("FONTS_MEIRYO_BOLD", "MeiryoSilverFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilverFront", "ch", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldSilverFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilverFront", "tw", new FontReplacementStruct("FONTS_HANS_SANS_BOLD", "HansSansBoldSilverFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilverFront", "ko", new FontReplacementStruct("FONTS_HANS_SANS_KR", "HansSansKRSilverFront"));
			Singleton<FontManager>.instance.RegisterFontReplacement("EnzoBlackSilverFront", "ar", new FontReplacementStruct("FONTS_MYRIAD", "MyriadSilverFront"));

		}
		// Reached only after every registration call has returned. It reports SUCCESS
		// unconditionally, because nothing in Execute checks the managers' results.
		this._CommandDone(SUCCESS, null);
		return;

	}

}
