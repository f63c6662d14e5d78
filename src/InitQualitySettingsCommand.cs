/// <summary>
/// Registers low, medium and high quality profiles with the QualitySettingsManager, built with the
/// arguments 0, 2 and 4, then reports SUCCESS.
/// </summary>
public class InitQualitySettingsCommand : AbstractCommand {
    public InitQualitySettingsCommand() {
    }

    public override void Execute() {
        Singleton<QualitySettingsManager>.instance.RegisterQualityProfile(Names.Quality.LOW,    new QualityProfile(0));
        Singleton<QualitySettingsManager>.instance.RegisterQualityProfile(Names.Quality.MEDIUM, new QualityProfile(2));
        Singleton<QualitySettingsManager>.instance.RegisterQualityProfile(Names.Quality.HIGH,   new QualityProfile(4));
        _CommandDone(SUCCESS);
    }
}
