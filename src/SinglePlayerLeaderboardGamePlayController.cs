/// <summary>
/// Local game play that also holds a world curse spawner and stops it before the base Disable runs;
/// the constructor passes true for cleanupMusicVolume.
/// </summary>
public class SinglePlayerLeaderboardGamePlayController : LocalGamePlayController, IWorldCurseSpawnerInjectable
{
    private AbstractWorldCurseSpawner _worldCurseSpawner;

    public SinglePlayerLeaderboardGamePlayController()
        : base(true)
    {
    }

    public override void Disable(string nextStateName)
    {
        if (_worldCurseSpawner != null)
        {
            _worldCurseSpawner.Stop();
        }

        base.Disable(nextStateName);
    }

    public void SetWorldCurseSpawner(AbstractWorldCurseSpawner worldCurseSpawner)
    {
        _worldCurseSpawner = worldCurseSpawner;
    }
}
