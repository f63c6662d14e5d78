/*
 * Gives the wizard's target position for the main game states: y follows the height model plus 4
 * minus the camera offset, and x is fixed by game mode.
 */
using UnityEngine;

/// <summary>
/// Handles wizard movement and logic for the majority of the game flow.
/// </summary>
public class WizardMovementGameController : AbstractWizardMovementGameController
{
    private const float _HEIGHT_OFFSET = 4f;
    private const float _DISTANCE_FROM_CENTRE = 5.5f;

    private DataModelFloat _heightModel;
    private DataModelFloat _cameraOffsetModel;
    private bool _singlePlayer;

    public WizardMovementGameController(GameObject wizardObject, DataModelFloat heightModel, DataModelFloat cameraOffsetModel, bool singlePlayer = false)
    : base(wizardObject)
    {
        _heightModel = heightModel;
        _cameraOffsetModel = cameraOffsetModel;
        _singlePlayer = singlePlayer;
        // Single player flips the wizard once here and places it at x = -11.
        if (_singlePlayer)
        {
            _FlipWizardObject();
        }
    }

    protected override float _GetTargetY()
    {
        // Example: height 10 and camera offset 3 give 11; a null offset model counts as 0.
        return _heightModel.value + _HEIGHT_OFFSET - (_cameraOffsetModel != null ? _cameraOffsetModel.value : 0);
    }

    protected override float _GetTargetX()
    {
        float xSide = _singlePlayer ? -11 : _DISTANCE_FROM_CENTRE;
        return xSide;
    }
}
