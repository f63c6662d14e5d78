/// <summary>
/// One stage of a compound picker: either a picker or the factory that builds it, plus how many
/// bricks the stage supplies.
/// </summary>
public struct CompoundBrickPickerItem
{
    public IBrickPicker brickPicker;
    public int numBricks;
    public IBrickPickerFactory brickPickerFactory;

    public CompoundBrickPickerItem(IBrickPickerFactory brickPickerFactoryIn, int numBricksIn)
    {
        brickPicker = null;
        numBricks = numBricksIn;
        brickPickerFactory = brickPickerFactoryIn;
    }
}
