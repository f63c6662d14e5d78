/// <summary>
/// Registers a new RemoteSettings object with the SaveDataManager under the key "RS", then reports
/// SUCCESS.
/// </summary>
public class InitRemoteSettingsCommand : AbstractCommand {
    public InitRemoteSettingsCommand() : base() {
    }

    public override void Execute() {
        RemoteSettings remoteSettings = new RemoteSettings();
        Singleton<SaveDataManager>.instance.RegisterSaveObject("RS", remoteSettings);
        _CommandDone(SUCCESS);
    }
}
