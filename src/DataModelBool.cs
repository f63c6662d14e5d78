/// <summary>
/// Data model of a bool.
/// </summary>
public class DataModelBool : AbstractDataModel<bool>
{
	public DataModelBool(bool dispatchOnlyOnChange = true) : base(dispatchOnlyOnChange)
	{
	}
}
