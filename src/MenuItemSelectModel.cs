using UnityEngine;

/**
 * Menu item type
 */
public class MenuItemSelectModel : SelectModel
{
	// Constructor
	public MenuItemSelectModel(string idIn, string nameIn, string resourceNameIn = null) : base(idIn, nameIn, resourceNameIn) {}
}
