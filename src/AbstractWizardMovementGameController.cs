/*
 * Each controller update moves the wizard object part of the way toward the point the subclass
 * returns from _GetTargetX and _GetTargetY, keeping its z. It does nothing while an owning
 * AbstractWizardMovementController reports paused. _FlipWizardObject mirrors the wizard by
 * negating its x scale.
 */
using UnityEngine;

/// <summary>
/// Eases the wizard object (in its parent's space) toward the target the subclass gives.
/// </summary>
public abstract class AbstractWizardMovementGameController : AbstractStateController
{
	private const float _MOVE_SPEED = 3f;

	protected GameObject _wizardObject;

	public AbstractWizardMovementGameController(GameObject wizardObject)
	{
		_wizardObject = wizardObject;
	}

	public override void UpdateController()
	{
		AbstractWizardMovementController owner = _stateFlowController as AbstractWizardMovementController;
		if (owner != null && owner.paused)
		{
			return;
		}

		Vector3 position = _wizardObject.transform.localPosition;
		Vector3 target = new Vector3(_GetTargetX(), _GetTargetY(), position.z);
		// The blend factor is deltaTime times 3, capped at 1, so the wizard slows as it nears the
		// target. At 60 fps about 0.05 of the remaining gap is closed each frame, and a frame of a
		// third of a second or longer snaps it there.
		_wizardObject.transform.localPosition = Vector3.Lerp(position, target, Mathf.Min(1f, Time.deltaTime * _MOVE_SPEED));
	}

	protected abstract float _GetTargetX();

	protected abstract float _GetTargetY();

	protected void _FlipWizardObject()
	{
		Vector3 scale = _wizardObject.transform.localScale;
		scale.x = -scale.x;
		_wizardObject.transform.localScale = scale;
	}
}
