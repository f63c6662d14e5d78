using System;

/// <summary>
/// A networked object that stands for a WorldObject. The spawning side hands it its world object
/// (SetWorldObject) and calls Init once it has authority; a remote copy creates its own world
/// object in Init. Subclasses create the world object, hook its events and set it up.
/// </summary>
public class NetworkWorldObject : NetworkObject
{
	public event Action<NetworkWorldObject> authorityStart;

	/// <summary>
	/// True on the side that requested the object.
	/// </summary>
	public bool isLocalObject;

	protected WorldObject _worldObject;

	public void SetWorldObject(WorldObject worldObject)
	{
		_worldObject = worldObject;
	}

	public void Init()
	{
		if (_worldObject == null)
		{
			_CreateWorldObject();
		}
		_RegisterEventHandlers();
		_worldObject.SetGameObject(gameObject);
		_Init();
	}

	public override void OnStartAuthority()
	{
		base.OnStartAuthority();
		if (authorityStart != null)
		{
			authorityStart(this);
		}
	}

	public virtual void Cleanup()
	{
		_worldObject = null;
	}

	protected virtual void _CreateWorldObject()
	{
	}

	protected virtual void _RegisterEventHandlers()
	{
	}

	protected virtual void _Init()
	{
	}

	private void OnDestroy()
	{
		Cleanup();
	}
}
