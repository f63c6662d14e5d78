/// <summary>
/// NOTE: this class has been generated with by the Tools>Generate Constants script.
/// 
/// <p>This file contains constants for all the LayerNames used in the project.</p>
/// 
/// </summary>
public class LayerName
{
	/// <summary>
	/// Each value must match a layer name in the project settings exactly, including its case.
	/// Unity finds layers by their name string.
	/// </summary>
	public const string DEFAULT = "Default";
	/// <summary>
	/// "Tower" is the stem shared by TOWER_1 ("Tower1"). PREFIX_FOREGROUND and PREFIX_BACKGROUND
	/// are longer stems that also start with "Tower".
	/// </summary>
	public const string PREFIX_TOWER = "Tower";
	public const string TOWER_1 = "Tower1";
	public const string BACKGROUND = "Background";
	public const string FOREGROUND = "Foreground";
	public const string PREFIX_FOREGROUND = "TowerForeground";
	public const string PREFIX_BACKGROUND = "TowerBackground";
	public const string FINISH_LINE = "FinishLine";
	/// <summary>
	/// Unlike the prefixes above, this value is meant to go at the end of a name.
	/// </summary>
	public const string SUFFIX_ROTATION_COLLIDERS = "RotationColliders";
}
