/// <summary>
/// Chains several brick pickers and draws a set number of bricks from each in turn, optionally
/// wrapping back to the first. ChooseBrick keeps an index and a per-picker count, and it resets
/// each picker as that picker becomes current.
/// </summary>
public class CompoundBrickPicker : IBrickPicker
{
    private CompoundBrickPickerItem[] _brickPickerItems;
    private int _currentPickerIndex;
    private int _bricksFromThisPickerCount;
    private bool _repeat;

    public CompoundBrickPicker(CompoundBrickPickerItem[] brickPickerItems, bool repeat)
    {
        // Items are structs, so filling in brickPicker changes only the copy stored here and not
        // the caller's array.
        _brickPickerItems = new CompoundBrickPickerItem[brickPickerItems.Length];
        for(int i=0; i<brickPickerItems.Length; i++)
        {
            var item = brickPickerItems[i];
            if(item.brickPicker == null)
            {
                item.brickPicker = item.brickPickerFactory.CreateBrickPicker();
            }
            _brickPickerItems[i] = item;
        }
        _repeat = repeat;
        _currentPickerIndex = 0;
        _bricksFromThisPickerCount = 0;
    }

    public string ChooseBrick()
    {
        // Once past the last picker without repeat, every call returns null.
        if(_currentPickerIndex >= _brickPickerItems.Length && !_repeat)
        {
            return null;
        }
        var brickName = _brickPickerItems[_currentPickerIndex].brickPicker.ChooseBrick();
        _bricksFromThisPickerCount++;
        // A numBricks of zero or less keeps this picker current forever. For example, with counts
        // 2 and 3 and repeat on, calls 1–2 use the first picker, calls 3–5 use the second, and the
        // sixth call wraps to the first.
        if(_brickPickerItems[_currentPickerIndex].numBricks > 0 && _bricksFromThisPickerCount >= _brickPickerItems[_currentPickerIndex].numBricks)
        {
            _currentPickerIndex++;
            if(_currentPickerIndex >= _brickPickerItems.Length && _repeat)
            {
                _currentPickerIndex = 0;
                _bricksFromThisPickerCount = 0;
                _brickPickerItems[_currentPickerIndex].brickPicker.ResetBrickPicker();
            }
            else if(_currentPickerIndex < _brickPickerItems.Length)
            {
                _bricksFromThisPickerCount = 0;
                _brickPickerItems[_currentPickerIndex].brickPicker.ResetBrickPicker();
            }
        }
        return brickName;
    }

    public void ResetBrickPicker()
    {
    }

    public IBrickPicker Clone()
    {
        CompoundBrickPickerItem[] brickPickerItems = new CompoundBrickPickerItem[_brickPickerItems.Length];
        for (int i = 0; i < _brickPickerItems.Length; i++)
        {
            var item = _brickPickerItems[i];
            CompoundBrickPickerItem clonedItem;
            clonedItem = new CompoundBrickPickerItem();
            // Each inner picker is cloned, so the copy advances on its own. The factory is not
            // carried over because the picker is already set.
            clonedItem.brickPicker = item.brickPicker.Clone();
            clonedItem.numBricks = item.numBricks;
            brickPickerItems[i] = clonedItem;
        }
        return new CompoundBrickPicker(brickPickerItems, _repeat);
    }

}
