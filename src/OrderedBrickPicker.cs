using System.Collections.Generic;

/// <summary>
/// Hands out brick names in a fixed order and cycles through the list, optionally stopping after a
/// set number of bricks.
/// </summary>
public class OrderedBrickPicker : IBrickPicker
{
    private string[] _brickNamesInOrder;
    private List<string> _brickNameBag;
    private int _numBricksToSpawn;
    private int _bricksSpawnedCount;

    public OrderedBrickPicker(string[] brickNamesInOrder, int numBricksToSpawn)
    {
        _brickNamesInOrder = brickNamesInOrder;
        _numBricksToSpawn = numBricksToSpawn;
        _bricksSpawnedCount = 0;
        _brickNameBag = new List<string>();
    }

    public string ChooseBrick()
    {
        // A limit of zero or less means there is no limit. For example, names [A, B] with a limit
        // of 3 give A, B, A, then null.
        if (_numBricksToSpawn > 0 && _bricksSpawnedCount >= _numBricksToSpawn)
        {
            return null;
        }

        if (_brickNameBag.Count == 0)
        {
            ResetBrickPicker();
        }

        string spawnBrickName = _brickNameBag[0];
        _brickNameBag.RemoveAt(0);
        _bricksSpawnedCount++;
        return spawnBrickName;
    }

    public void ResetBrickPicker()
    {
        _brickNameBag.Clear();
        foreach (var brickName in _brickNamesInOrder)
        {
            _brickNameBag.Add(brickName);
        }
    }

    public IBrickPicker Clone()
    {
        // The clone starts fresh with a zero count and an empty bag, not at this picker's current
        // position.
        return new OrderedBrickPicker(_brickNamesInOrder, _numBricksToSpawn);
    }
}
