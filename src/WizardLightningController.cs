using UnityEngine;

/// <summary>
/// The lightning between the wizard's spell cast container and its container. It holds the pieces
/// the lightning is made from; nothing asks it to strike.
/// </summary>
public class WizardLightningController : IUpdatable, ICleanup
{
	private GameObject _wizardContainer;
	private GameObject _spellCastContainer;
	private bool _active;

	public WizardLightningController(GameObject wizardContainer, GameObject spellCastContainer, bool active)
	{
		_wizardContainer = wizardContainer;
		_spellCastContainer = spellCastContainer;
		_active = active;
	}

	public void Update()
	{
	}

	public void Cleanup()
	{
		_wizardContainer = null;
		_spellCastContainer = null;
	}
}
