/*
 * Sets up the wizard's movement states: one WizardMovementGameController shared by the INTRO,
 * GAME, FINISH and ROOF states and a WizardMovementBaskController for BASK. SetWizardWon forwards
 * to the bask controller so its next Enable moves the wizard.
 */
using UnityEngine;

public class WizardMovementController : AbstractWizardMovementController
{
    private WizardAnimationController _animationController;
    private WizardMovementBaskController _wizardMovementBaskController;

    public WizardMovementController(GameObject wizardObject, DataModelFloat heightModel, DataModelFloat cameraOffsetModel, WizardAnimationController animationController, bool singlePlayer = false, bool allowWizardMoveDownInBask = true)
    : base(wizardObject)
    {
        _animationController = animationController;

        AddStateController(new string[] { "INTRO", "GAME", "FINISH", "ROOF" },
                            new WizardMovementGameController(wizardObject, heightModel, cameraOffsetModel, singlePlayer));

        // The bask constructor takes allowWizardMoveDownInBask before singleplayer, the reverse of
        // this constructor, and the arguments are passed in that order.
        _wizardMovementBaskController = new WizardMovementBaskController(wizardObject, heightModel, cameraOffsetModel, _animationController, allowWizardMoveDownInBask, singlePlayer);

        AddStateController("BASK", _wizardMovementBaskController);
    }

    public void SetWizardWon()
    {
        _wizardMovementBaskController.SetWizardWon();
    }
}
