/*
 * Wraps a screen resolution as a multiple-select option. It is shown as width and height, for
 * example "1920 X 1080".
 */
using UnityEngine;

public class SettingsResolutionSelectItemModel: SettingsMultipleSelectItemModel {

    private Resolution _resolution;

    public SettingsResolutionSelectItemModel(Resolution resolution) {
        _resolution = resolution;
    }

    public override object GetValue() {
        // Returns the Resolution struct boxed as object; callers must unbox it to read it.
        return _resolution;
    }

    public override string GetName() {
        return _resolution.width + " X " + _resolution.height;
    }
}
