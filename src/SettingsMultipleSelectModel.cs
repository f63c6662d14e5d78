/*
 * Keeps a current index into a fixed array of options and wraps it in both directions. Each step
 * raises change. The options array must not be empty, and selectedIndex must lie inside it, or
 * currentItem throws.
 */
using System;

public class SettingsMultipleSelectModel : SettingsItemSelectModel
{
    private int _currentIndex;

    public SettingsMultipleSelectModel(SettingsMultipleSelectItemModel[] optionsIn, int selectedIndex, string idIn, string nameIn, string resourceNameIn = null) : base(idIn, nameIn, resourceNameIn)
    {
        _currentIndex = selectedIndex;
        options = optionsIn;
    }

    public event Action<SettingsItemSelectModel> change;

    public SettingsMultipleSelectItemModel currentItem
    {
        get { return _GetCurrentItem(); }
    }

    public SettingsMultipleSelectItemModel[] options { get; private set; }

    public void Next() {
        _currentIndex++;
        // Wraps forward: with 3 options, index 2 becomes 3 and then 3 % 3 = 0.
        _currentIndex %= options.Length;
        _OnChange();
    }

    public void Previous() {
        _currentIndex--;
        // Wraps backward: with 3 options, index 0 becomes -1 and then -1 + 3 = 2.
        if (_currentIndex < 0) {
            _currentIndex += options.Length;
        }
        _OnChange();
    }

    private void _OnChange() {
        if (change != null) {
            change(this);
        }
    }

    private SettingsMultipleSelectItemModel _GetCurrentItem()
    {
        return options[_currentIndex];
    }
}
