using UnityEngine;

/**
 * Container for all data needed as a Game session
 */
public abstract class AbstractMatchData
{
	/// <summary>
	/// Subclasses carry the matchmaker-specific session data.
	/// </summary>
	public AbstractMatchData() {}
}
