using UnityEngine;

/// <summary>
/// The wizard's beam from its spell cast container, drawn on the board's background layer. It
/// holds the pieces the beam is made from; nothing asks it to show a beam.
/// </summary>
public class WizardBeamController : IUpdatable, ICleanup
{
	private int _wizardId;
	private GameObject _spellCastContainer;
	private int _backgroundLayer;

	public WizardBeamController(int wizardId, GameObject spellCastContainer, int backgroundLayer)
	{
		_wizardId = wizardId;
		_spellCastContainer = spellCastContainer;
		_backgroundLayer = backgroundLayer;
	}

	public void Update()
	{
	}

	public void Cleanup()
	{
		_spellCastContainer = null;
	}
}
