/*
 * Base for components that show a player avatar inside a given skin object. LoadAvatar takes
 * untyped data so each subclass can accept the kind of identifier it understands. Every hook is
 * empty here.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarComponent:ICleanup, IUpdatable
{
	protected GameObject _skin;
	//------------------------------------------------------------------------
	public AvatarComponent(GameObject skin)
	{
		_skin = skin;
	}
	//------------------------------------------------------------------------
	public virtual void Cleanup()
	{
		
	}
	//------------------------------------------------------------------------
	public virtual void LoadAvatar(object data)
	{
		
	}
	//------------------------------------------------------------------------
	public virtual void Update()
	{
		
	}
	//------------------------------------------------------------------------
}
