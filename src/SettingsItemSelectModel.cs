/*
 * A selectable settings entry that also carries an icon resource name, with resourceName left
 * null.
 */
using UnityEngine;

/**
 * Settings item type
 */
public class SettingsItemSelectModel : SelectModel
{
	public string iconResourceName;
	
	// Constructor
	public SettingsItemSelectModel(string idIn, string nameIn, string iconResourceNameIn) : base(idIn, nameIn, null)
	{
		iconResourceName = iconResourceNameIn;
	}
}
