/// <summary>
/// Input view profile ids under the names the profile registration uses.
/// </summary>
public class InputViewProfiles
{
	public const int PC = InputViewProfile.KEYBOARD;
	public const int PLAY_STATION = InputViewProfile.PLAYSTATION;
	public const int XBOX = InputViewProfile.XBOX;
}
