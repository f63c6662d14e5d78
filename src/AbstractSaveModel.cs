using System.Collections;

/// <summary>
/// One part of a user's save data, written to and read from a table of plain values.
/// </summary>
public abstract class AbstractSaveModel
{
	public abstract Hashtable Serialize();

	/// <summary>
	/// Keys missing from the table keep their current values.
	/// </summary>
	public abstract void Deserialize(Hashtable data);

	public abstract AbstractSaveModel Clone();
}
