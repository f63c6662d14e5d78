using System.Collections.Generic;

/// <summary>
/// Picks a random speech line (the SPEECH_* clips of InitAudioResourcesCommand) for a speech type;
/// the wizards share the lines and each speaks at its own pitch. An unknown type gives no resource.
/// </summary>
public class SpeechAudioManager : Singleton<SpeechAudioManager>
{
	private Dictionary<string, string[]> _lines = new Dictionary<string, string[]>
	{
		{ "CHEER", new[] { "SPEECH_YAY_02", "SPEECH_YAY_05", "SPEECH_YAY_07", "SPEECH_YAY_09" } },
		{ "CAST_SELF", new[] { "SPEECH_WIZARD_CAST_02", "SPEECH_WIZARD_CAST_03", "SPEECH_WIZARD_CAST_04", "SPEECH_WIZARD_CAST_06", "SPEECH_WIZARD_CAST_08" } },
		{ "ACTION", new[] { "SPEECH_WIZARD_CAST_02", "SPEECH_WIZARD_CAST_03", "SPEECH_WIZARD_CAST_04", "SPEECH_WIZARD_CAST_06", "SPEECH_WIZARD_CAST_08" } },
		{ "CAST_OTHER", new[] { "SPEECH_CAST_SPELL_1", "SPEECH_CAST_SPELL_2", "SPEECH_CAST_SPELL_3" } },
		{ "STARTLE", new[] { "SPEECH_WIZARD_DIE_1", "SPEECH_WIZARD_DIE_2", "SPEECH_WIZARD_DIE_3" } },
		{ "LAUGH", new[] { "SPEECH_WIZARD_LAUGH_HAPPY_SHORT_01", "SPEECH_WIZARD_LAUGH_HAPPY_SHORT_02", "SPEECH_WIZARD_LAUGH_HAPPY_SHORT_03", "SPEECH_WIZARD_LAUGH_HAPPY_SHORT_04",
			"SPEECH_WIZARD_LAUGH_HAPPY_SHORT_05", "SPEECH_WIZARD_LAUGH_HAPPY_SHORT_06", "SPEECH_WIZARD_LAUGH_HAPPY_SHORT_07", "SPEECH_WIZARD_LAUGH_HAPPY_SHORT_08" } },
		{ "LAUGH_EVIL", new[] { "SPEECH_WIZARD_LAUGH_EVIL_SHORT_01", "SPEECH_WIZARD_LAUGH_EVIL_SHORT_02", "SPEECH_WIZARD_LAUGH_EVIL_SHORT_03", "SPEECH_WIZARD_LAUGH_EVIL_SHORT_04",
			"SPEECH_WIZARD_LAUGH_EVIL_SHORT_05", "SPEECH_WIZARD_LAUGH_EVIL_SHORT_07", "SPEECH_WIZARD_LAUGH_EVIL_SHORT_08" } },
		{ "LAUGH_HARD", new[] { "SPEECH_WIZARD_LAUGH_EVIL_LONG_01", "SPEECH_WIZARD_LAUGH_EVIL_LONG_02", "SPEECH_WIZARD_LAUGH_EVIL_LONG_03" } },
	};

	/// <summary>
	/// A random line of the type at full volume, pitched per wizard (0.9 to 1.1 in five steps).
	/// </summary>
	public SpeechAudioStruct GetRandomSpeechAudio(string type, int wizardId)
	{
		string[] lines;
		if (type == null || !_lines.TryGetValue(type, out lines))
		{
			return new SpeechAudioStruct(null, 1f, 1f);
		}
		float pitch = 0.9f + 0.05f * (((wizardId % 5) + 5) % 5);
		return new SpeechAudioStruct(lines[UnityEngine.Random.Range(0, lines.Length)], 1f, pitch);
	}
}
