/*
 * Wraps a WizardBricksView that orbits bricks around a wizard and forwards Update, Show and Hide
 * to it. The view is built only once both the wizard and the brick pack are known, whichever of
 * SetWizard and SetBrickPack is called first.
 */
using DG.Tweening;
using UnityEngine;

public class SurvivalWizardHUD : AbstractWizardHUD, IBrickPackInjectable {
    private WizardBricksView _bricksView;
    private IBrickPicker _brickPicker;
    private AbstractWizard _wizard;
    private GameModel _gameModel;
    private string _brickPack;
    // --------------------------------------------------------------------------------------
    public SurvivalWizardHUD(IBrickPicker brickPicker, GameModel gameModel) {
        _gameModel = gameModel;
        _brickPicker = brickPicker;
    }
    public override void Update() {
        if (_bricksView != null) {
            _bricksView.Update();
        }
    }
    /// <summary>
    /// Requires SetWizard and SetBrickPack to have run, because _bricksView is null before that.
    /// </summary>
    public override void Show(bool instant = false) {
        _bricksView.Show(instant);
    }
    public override void Hide(bool instant) {
        _bricksView.Hide(instant);
    }
    public override void SetWizard(AbstractWizard wizard) {
        _wizard = wizard;
        _CreateBricksView();
    }
    public void SetBrickPack(string brickPack) {
        _brickPack = brickPack;
        _CreateBricksView();
    }

    private void _CreateBricksView() {
        // Calling either setter again once both values are known builds a fresh view in place of
        // the previous one.
        if (_brickPack != null && _wizard != null) {
            _bricksView = new WizardBricksView(
                _wizard.gameObject,
                _brickPack,
                _brickPicker,
                _gameModel.GetDataModel<DataModelInt>("BRICK_LEFT")
            );
        }
    }
}
