/// <summary>
/// Data model of an int, kept within minValue..maxValue; while locked, sets are ignored.
/// </summary>
public class DataModelInt : AbstractDataModel<int>
{
	public bool locked;
	public int minValue = int.MinValue;
	public int maxValue = int.MaxValue;

	public DataModelInt(bool dispatchOnlyOnChange = true) : base(dispatchOnlyOnChange)
	{
	}

	public override int value
	{
		get { return base.value; }
		set
		{
			if (!locked)
			{
				_SetValue(System.Math.Min(System.Math.Max(value, minValue), maxValue));
			}
		}
	}
}
