using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the quality profiles by id and applies the chosen one.
/// </summary>
public class QualitySettingsManager : Singleton<QualitySettingsManager>
{
	private Dictionary<string, QualityProfile> _profiles = new Dictionary<string, QualityProfile>();

	/// <summary>
	/// The id of the profile applied last; null until one is applied.
	/// </summary>
	public string currentProfileId { get; private set; }

	public void RegisterQualityProfile(string id, QualityProfile profile)
	{
		_profiles[id] = profile;
	}

	/// <summary>
	/// An id with no registered profile is ignored, and the current profile stays.
	/// </summary>
	public void SetQualityProfile(string id)
	{
		if (id == null || !_profiles.ContainsKey(id))
		{
			Debug.LogWarning("No quality profile registered with id: " + id);
			return;
		}

		_profiles[id].Apply();
		currentProfileId = id;
	}
}
