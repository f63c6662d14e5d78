/// <summary>
/// String constants naming the camera objects that AbstractBackground subclasses create; several
/// backgrounds share a name, such as BACKGROUND for the three sun backgrounds and FINISH_LINE for
/// the three finish-line backgrounds.
/// </summary>
public class BackgroundCameraNames {
    public const string DESERT = "DesertBackgroundCamera";
    public const string BACKGROUND_GRADIENT = "BackgroundGradientCamera";
    public const string BACKGROUND_PERSPECTIVE = "BackgroundPerspectiveCamera";
	public const string BACKGROUND = "BackgroundCamera";
    public const string WINNER_HIGHLIGHT = "WinnerHighlightBackgroundCamera";
    public const string WAVE_NUMBER = "WaveNumberCamera";
    public const string FOREGROUND = "ForegroundCamera";
    public const string LOSER_HIGHLIGHT = "LoserHighlightBackgroundCamera";
    public const string FINISH_LINE = "FinishLineCamera";
    public const string DESERT_LASER = "DesertLaserBackgroundCamera";
    public const string DESERT_DISTORTION = "DesertDistortionBackgroundCamera";
}
