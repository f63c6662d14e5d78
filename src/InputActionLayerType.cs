/// <summary>
/// Kinds of input layer; a layer of a higher kind stays above newer layers of a lower one.
/// </summary>
public enum InputActionLayerType
{
	DEFAULT = 0,
	UI = 1
}
