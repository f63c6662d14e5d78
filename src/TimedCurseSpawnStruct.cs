/// <summary>
/// Scripted spell condition that becomes due once the model's TIME float reaches its time; a time
/// of 30 is due at exactly 30.
/// </summary>
public class TimedCurseSpawnStruct : AbstractCurseSpawnStruct
{
	float _time;

	public TimedCurseSpawnStruct (float time, string spellNameIn) : base(spellNameIn, true)
	{
		_time = time;
	}

	public override bool Evaluate (GameModel model)
	{
		DataModelFloat dataModelTime = model.GetDataModel<DataModelFloat> ("TIME");

		if(dataModelTime.value >= _time)
		{
			return true;
		}

		return false;
	}
}
