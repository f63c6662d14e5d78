/// <summary>
/// A player's place in a finished game and the experience it earned (-1: none).
/// </summary>
public class PlayerRankStruct
{
	public NetPlayer netPlayer;
	public int rank;
	public int experience;

	public PlayerRankStruct(NetPlayer netPlayerIn, int rankIn, int experienceIn = -1)
	{
		netPlayer = netPlayerIn;
		rank = rankIn;
		experience = experienceIn;
	}
}
