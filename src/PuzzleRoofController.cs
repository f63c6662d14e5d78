/*
 * Ends the roof phase as soon as it starts, marking the wizard as winner when the phase data
 * converts to 1.
 */
using UnityEngine;

public class PuzzleRoofController : AbstractRoofController, IWizardInjectable {
    private Wizard _wizard;

    public PuzzleRoofController(bool hideHudOnFinish = true) : base(hideHudOnFinish, false) {}

    public override void Enable(string prevStateName, object data) {
        base.Enable(prevStateName, data);

        // Convert.ToInt32 turns null into 0, so missing data counts as no win.
        bool win = System.Convert.ToInt32(data) == 1;

        if (win) {
            _wizard.SetWinner();
        }

        _OnRoofFinish(new float[1]);
    }

    public override void UpdateController() {
        if (_gamePlayRule != null) {
            _gamePlayRule.Update();
        }
    }

    public void SetWizard(AbstractWizard wizard) {
        _wizard = (Wizard)wizard;
    }
}
