using UnityEngine;

/// <summary>
/// value only goes out when hasValue is set and label is non-empty.
/// </summary>
public class AnalyticsData
{
	public string category;
	public string action;
	public string label;
	public int value;
	public bool hasValue;
	public bool checkAllUsers;
}
