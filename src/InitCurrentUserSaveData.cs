/// <summary>
/// Passes UserManager's current user to SaveDataManager.LoadUser, so a current user must already be
/// set.
/// </summary>
public class InitCurrentUserSaveData : AbstractCommand
{
    public InitCurrentUserSaveData() : base(null, null)
    {
    }

    public override void Execute()
    {
        Singleton<SaveDataManager>.instance.LoadUser(MonoBehaviourSingleton<UserManager>.instance.currentUser);

        this._CommandDone(Info.SUCCESS, null);
    }
}
