/*
 * Holds four shared int models for wizard choices, and Reset sets every slot to -1, which this
 * class treats as empty.
 */
using UnityEngine;

/**
 * Model for holding chosen wizards
 */
public class ChosenWizardModels
{
	
	/**
	 * Starting point
	 */
	public static DataModelInt[] chosenWizardModels = new DataModelInt[] { new DataModelInt(true), new DataModelInt(true), new DataModelInt(true), new DataModelInt(true) };

	/**
	 * Constructor
	 */
	public ChosenWizardModels()
	{
	}
	
	/**
	 * Empty
	 */
	public static void Reset()
	{
		foreach(DataModelInt model in chosenWizardModels)
		{
			model.value = -1;
		}
	}
	
}
