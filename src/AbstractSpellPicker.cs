/*
 * Base spell picker that reads the SPELL data model and raises complete through _OnComplete;
 * subclasses supply the picking itself.
 */
using System;
using UnityEngine;

public abstract class AbstractSpellPicker : ICleanup, IUpdatable
{
	protected string[] _availableSpells;

	protected DataModelString _spellModel;

	public event Action complete;

	public AbstractSpellPicker(GameModel gameModel, string[] availableSpells)
	{
        // A debug spell selection, when set, replaces the list that was passed in.
        if (Settings.debug.spellSelection != null)
        {
            availableSpells = Settings.debug.spellSelection;
        }

		_availableSpells = availableSpells;
		_spellModel = gameModel.GetDataModel<DataModelString>("SPELL");

		isPicking = false;
	}

	public bool isPicking
	{
		get;
		protected set;
	}

	public virtual void Cleanup()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void StartPicking()
	{
	}

	public virtual void Stop()
	{
	}

	public virtual void ForceEnd()
	{
	}

	protected void _OnComplete()
	{
		if (complete != null)
		{
			complete();
		}
	}
}
