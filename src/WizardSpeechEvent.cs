/// <summary>
/// Speech line types a WizardSpeechEffect plays.
/// </summary>
public class WizardSpeechEvent
{
	public class EventType
	{
		public const string CAST_OTHER = "CAST_OTHER";
	}
}
