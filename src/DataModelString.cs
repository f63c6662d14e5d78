/// <summary>
/// Data model of a string.
/// </summary>
public class DataModelString : AbstractDataModel<string>
{
	public DataModelString(bool dispatchOnlyOnChange = true) : base(dispatchOnlyOnChange)
	{
	}
}
