using UnityEngine;

/// <summary>
/// The rival wizard of a single-player game. It has no tower of its own: it hovers xOffset from
/// the centre, above the highest tower.
/// </summary>
public class EnemyWizard : Wizard
{
	private const float _HEIGHT_OFFSET = 4f;
	private const float _MOVE_SPEED = 3f;

	private float _xOffset;

	public EnemyWizard(int id, int backgroundLayer, DataModelFloat heightModel, GameObject wizardContainer, float xOffset)
		: base(id, backgroundLayer, wizardContainer, heightModel, null)
	{
		_xOffset = xOffset;
	}

	public override void Update()
	{
		if (_active && hasGameObject)
		{
			Vector3 position = _gameObject.transform.localPosition;
			Vector3 target = new Vector3(_xOffset, (_heightModel != null ? _heightModel.value : 0f) + _HEIGHT_OFFSET, position.z);
			_gameObject.transform.localPosition = Vector3.Lerp(position, target, Mathf.Min(1f, Time.deltaTime * _MOVE_SPEED));
		}

		base.Update();
	}

	protected override AbstractWizardMovementController _CreateMovementController()
	{
		return null;
	}
}
