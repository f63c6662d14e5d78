using UnityEngine;

/// <summary>
/// Casts a randomly chosen spell from the list each time more than the interval has passed, as long
/// as the spawner is active.
/// </summary>
public class IntervalCurseSpawner : AbstractCurseSpawner
{
    private string[] _spells;
    private float _timeElapsed;
    private float _interval;

    public IntervalCurseSpawner(float interval, string[] spells, GameModel gameModel)
    {
        _spells = spells;
        _interval = interval;
    }

    public override void Update()
    {
        // Time builds up even while the spawner is inactive, so a cast can fire on the first frame
        // it is active again.
        _timeElapsed += Time.deltaTime;
        if(_timeElapsed > _interval && active)
        {
            _OnCastSpell(_spells[Random.Range(0, _spells.Length)]);
            _timeElapsed = 0;
        }
    }
}
