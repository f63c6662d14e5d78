/*
 * Base class for the per-row behaviours of the settings list. Each virtual method is a no-op or
 * returns false, so a subclass overrides only the inputs it handles.
 */
using UnityEngine;

public class SettingsItem: ICleanup, IUpdatable {

    //================================================================================
    // Variables
    //--------------------------------------------------------------------------------

    protected GameObject _skin;
    protected bool _enabled;

    //================================================================================
    // Functions
    //--------------------------------------------------------------------------------

    public SettingsItem(GameObject skin, SelectModel model)
    {
        // The model is not stored here; each subclass casts it to its own model type and keeps
        // that.
        _skin = skin;
    }

    public virtual void Cleanup()
    {

    }

    /// <summary>
    /// Returning false tells the caller the action was not consumed.
    /// </summary>
    public virtual bool HandleAction(string actionId, float value)
    {
        return false;
    }

    public virtual void Pressed()
    {
       
    }

    public virtual void Update()
    {

    }

    public virtual void Disable()
    {

    }

    protected virtual void _UpdateView()
    {

    }
}
