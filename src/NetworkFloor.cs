/*
 * Builds a Floor world object and hands it to the Tower given through SetTower.
 */
using UnityEngine;
using UnityEngine.Networking;

public class NetworkFloor : NetworkTowerPart, ITowerInjectable
{
	private Floor _floor
	{
		get { return (Floor)this._worldObject; }
	}
	
	protected Tower _tower;
	
	protected override void _CreateWorldObject()
	{
		this._worldObject = new Floor(null);
		// SetTower must run before creation, or _tower is null here.
		this._tower.floor = this._floor;
	}
	
	public void SetTower(Tower tower)
	{
		this._tower = tower;
	}
}
