/*
 * Four counters kept as DataModelInt values are written to and read from a Hashtable under short
 * letter keys. Serialize always writes all four. Deserialize updates only the keys present and
 * leaves missing counters at their current values.
 */
using System;
using System.Collections;

/// <summary>
/// Match counts for one game mode and difficulty, or for the cups.
/// </summary>
public class GamePlayStats
{
	private const string _LOCAL_STARTED = "LS";
	private const string _ONLINE_STARTED = "OS";
	private const string _WON = "W";
	private const string _LOST = "L";

	public DataModelInt localStarted = new DataModelInt();
	public DataModelInt onlineStarted = new DataModelInt();
	public DataModelInt won = new DataModelInt();
	public DataModelInt lost = new DataModelInt();

	public Hashtable Serialize()
	{
		Hashtable data = new Hashtable();
		data.Add(_LOCAL_STARTED, localStarted.value);
		data.Add(_ONLINE_STARTED, onlineStarted.value);
		data.Add(_WON, won.value);
		data.Add(_LOST, lost.value);
		return data;
	}

	public void Deserialize(Hashtable data)
	{
		if (data.ContainsKey(_LOCAL_STARTED))
		{
			// Convert.ToInt32 accepts whatever numeric type the stored value comes back as, such
			// as long or double. A non-numeric value throws.
			localStarted.value = Convert.ToInt32(data[_LOCAL_STARTED]);
		}

		if (data.ContainsKey(_ONLINE_STARTED))
		{
			onlineStarted.value = Convert.ToInt32(data[_ONLINE_STARTED]);
		}

		if (data.ContainsKey(_WON))
		{
			won.value = Convert.ToInt32(data[_WON]);
		}

		if (data.ContainsKey(_LOST))
		{
			lost.value = Convert.ToInt32(data[_LOST]);
		}
	}
}
