using UnityEngine;

/// <summary>
/// Base of the game's own components that release what they hold in Cleanup.
/// </summary>
public class WBMonoBehaviour : MonoBehaviour
{
	public virtual void Cleanup()
	{
	}
}
