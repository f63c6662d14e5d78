/// <summary>
/// Data model of a float.
/// </summary>
public class DataModelFloat : AbstractDataModel<float>
{
	public DataModelFloat(bool dispatchOnlyOnChange = true) : base(dispatchOnlyOnChange)
	{
	}
}
