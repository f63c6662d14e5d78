/// <summary>
/// String constants naming background containers. AbstractBackground finds a container by this name
/// and destroys it before creating a new one, so backgrounds that share a name, such as the sun
/// backgrounds with SUN, replace one another.
/// </summary>
public class BackgroundContainerNames {
    public const string DESERT = "DesertBackgroundContainer";
    public const string BACKGROUND_GRADIENT = "BackgroundGradientContainer";
    public const string BACKGROUND = "BackgroundContainer";
    public const string BACKGROUND_PERSPECTIVE = "BackgroundPerspectiveContainer";
	public const string WINNER_HIGHLIGHT = "WinnerHighlightBackgroundContainer";
    public const string WAVE_NUMBER = "WaveNumberContainer";
    public const string FOREGROUND = "ForegroundContainer";
    public const string LOSER_HIGHLIGHT = "LoserHighlightBackgroundContainer";
    public const string FINISH_LINE = "FinishLineContainer";
    public const string DESERT_LASER = "DesertLaserBackgroundContainer";
    public const string DESERT_DISTORTION = "DesertDistortionBackgroundContainer";
    public const string SUN = "BackgroundContainerSun";
}
