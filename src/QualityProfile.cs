using UnityEngine;

/// <summary>
/// A named quality choice: the engine quality level it applies.
/// </summary>
public class QualityProfile
{
	public int level { get; private set; }

	public QualityProfile(int levelIn)
	{
		level = levelIn;
	}

	public void Apply()
	{
		QualitySettings.SetQualityLevel(level);
	}
}
