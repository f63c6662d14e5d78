/// <summary>
/// Turns a dropped brick into one lost health point, followed by a short invincibility window.
/// SetGameData subscribes to the drop counter. A change while no timer is running lowers health,
/// copies it into the stats, sets the invincible flag and starts a timer. Update must keep ticking
/// that timer until its completion clears the flag and the timer.
/// </summary>
public class HealthController : IGameDataModel
{
    private const float _INVINCIBLE_TIME = 1.5f;

    private DataModelInt _healthModel;
    private DataModelInt _bricksDropped;
    private DataModelBool _invincibleModel;
    private Timer _healthLostTimer;
    private GameStats _gameStats;

    public HealthController(DataModelInt healthModel, DataModelBool invincibleModel, GameStats gameStats = null)
    {
        _healthModel = healthModel;
        _invincibleModel = invincibleModel;
        _gameStats = gameStats;
    }

    public void Cleanup()
    {
        if (_bricksDropped != null)
        {
            _bricksDropped.valueChanged -= _HandleBricksDroppedChanged;
        }
        _CleanupHealthTimer();
    }

    private void _CleanupHealthTimer()
    {
        if (_healthLostTimer != null)
        {
            _healthLostTimer.complete -= _HandleHealthLostTimerComplete;
            _healthLostTimer = null;
        }
    }

    public void Update()
    {
        if (_healthLostTimer != null)
        {
            _healthLostTimer.Update();
        }
    }

    public void SetGameData(GameData gameData)
    {
        _bricksDropped = gameData.bricksDropped;
        _bricksDropped.valueChanged += _HandleBricksDroppedChanged;
    }

    private void _HandleBricksDroppedChanged(int newValue, int oldValue)
    {
        // Drops that arrive while the timer exists are ignored, so several bricks falling within
        // 1.5 seconds cost only one point.
        if (_healthLostTimer == null)
        {
            _healthLostTimer = new Timer(_INVINCIBLE_TIME, false);
            _healthLostTimer.complete += _HandleHealthLostTimerComplete;

            _healthModel.value--;
            if(_gameStats != null)
            {
                _gameStats.health.value = _healthModel.value;
            }
            if (_invincibleModel != null)
            {
                _invincibleModel.value = true;
            }
        }
    }

    private void _HandleHealthLostTimerComplete(Timer obj)
    {
        // Removing the timer lets the next drop build a fresh one and lose health again.
        _CleanupHealthTimer();
        if(_invincibleModel != null)
        {
            _invincibleModel.value = false;
        }
    }
}
