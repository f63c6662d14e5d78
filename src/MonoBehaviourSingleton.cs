using UnityEngine;

/// <summary>
/// Single engine-driven instance: instance finds the component in the scene or creates a
/// GameObject holding it, kept across scene loads.
/// </summary>
public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = Object.FindObjectOfType<T>();
				if (_instance == null)
				{
					GameObject gameObject = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(gameObject);
					_instance = gameObject.AddComponent<T>();
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Whether the instance is there, without creating it.
	/// </summary>
	public static bool exists
	{
		get { return _instance != null; }
	}

	/// <summary>
	/// Tears the singleton down: the next use of instance finds or creates a new one.
	/// </summary>
	public virtual void Cleanup()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}
}
