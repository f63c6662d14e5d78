/// <summary>
/// Message ids of the network syncers.
/// </summary>
public class VALIDATION_ID
{
	/// <summary>
	/// The state syncer's messages.
	/// </summary>
	public const short STRING_SYNCER_0 = WBMsgType.State;
}
