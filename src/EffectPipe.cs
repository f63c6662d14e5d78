using System.Collections.Generic;

/// <summary>
/// Hands objects from one effect to the next ones in a chain, by name (e.g. "BRICK").
/// </summary>
public class EffectPipe
{
	private Dictionary<string, object> _objects = new Dictionary<string, object>();

	/// <summary>
	/// A name nothing was set under gives the default of T.
	/// </summary>
	public T GetObject<T>(string id)
	{
		object value;
		if (_objects.TryGetValue(id, out value))
		{
			return (T)value;
		}
		return default(T);
	}

	public void SetObject(string id, object value)
	{
		_objects[id] = value;
	}

	public void Clear()
	{
		_objects.Clear();
	}
}
