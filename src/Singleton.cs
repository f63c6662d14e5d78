/// <summary>
/// Lazily created single instance of a plain manager, reached as Singleton&lt;T&gt;.instance or,
/// for subclasses, T.instance.
/// </summary>
public class Singleton<T> where T : class, new()
{
	private static T _instance;

	/// <summary>
	/// The one instance, created on first use.
	/// </summary>
	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new T();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Whether the instance has been created, without creating it.
	/// </summary>
	public static bool exists
	{
		get { return _instance != null; }
	}

	/// <summary>
	/// Tears the singleton down: the next use of instance creates a new one.
	/// </summary>
	public virtual void Cleanup()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}
}
