/// <summary>
/// Loads the remote settings save model keyed "RS", turns on quickMatchRandomRandom, saves the
/// current user through SaveDataManager, then reports success.
/// </summary>
public class LoadStandaloneRemoteSettings : AbstractCommand {

        public LoadStandaloneRemoteSettings() : base(null, null) {
        }

        public override void Execute() {
            RemoteSettings remoteSettings = Singleton<SaveDataManager>.instance.GetSaveModel<RemoteSettings>("RS");
            remoteSettings.quickMatchRandomRandom = true;

            Singleton<SaveDataManager>.instance.SaveUser(MonoBehaviourSingleton<UserManager>.instance.currentUser);

            _CommandDone(SUCCESS, null);
        }
    }
