using System.Collections.Generic;


/// <summary>
/// Picks brick names at random without repeats until every name has been used, then refills the
/// bag, optionally stopping after a set count.
/// </summary>
public class RandomBagBrickNamePicker : IBrickPicker
{
    private static readonly System.Random _RANDOM_SEEDER = new System.Random();

    private string[] _possibleBrickNames;
    private List<string> _brickNameBag;
    private System.Random _random;
    private int _seed;

    private int _numBricksToSpawn;
    private int _bricksSpawnedCount;

    public RandomBagBrickNamePicker(string[] possibleBrickNames, int seed=-1, int numBricksToSpawn=-1)
    {
        _brickNameBag = new List<string>();
        _seed = seed;
        _possibleBrickNames = possibleBrickNames;
        _numBricksToSpawn = numBricksToSpawn;
        _bricksSpawnedCount = 0;
        // A seed of -1 means a seed is drawn from the shared generator. Storing the seed lets
        // Clone replay the same sequence from the start.
        if (_seed == -1)
        {
            _seed = _RANDOM_SEEDER.Next();
        }
        _random = new System.Random(_seed);
    }

    public string ChooseBrick()
    {
        if (_brickNameBag.Count == 0)
        {
            ResetBrickPicker();
        }

        // The limit is checked after any refill, and a limit of zero or less means there is no
        // limit.
        if(_numBricksToSpawn > 0 && _bricksSpawnedCount >= _numBricksToSpawn)
        {
            return null;
        }

        // For example, names [A, B, C] give each name once in every run of three picks, in a
        // seeded random order.
        var selectedIndex = _random.Next(_brickNameBag.Count);
        var spawnBrickName = _brickNameBag[selectedIndex];
        _brickNameBag.RemoveAt(selectedIndex);

        _bricksSpawnedCount++;
        return spawnBrickName;
    }

    public void ResetBrickPicker()
    {
        _brickNameBag.Clear();
        foreach (var brickName in _possibleBrickNames)
        {
            _brickNameBag.Add(brickName);
        }
    }

    public IBrickPicker Clone()
    {
        return new RandomBagBrickNamePicker(_possibleBrickNames, _seed, _numBricksToSpawn);
    }
}
