/*
 * Controllers that drive data models every frame. The abstract rush-line base only stores its two
 * models and has empty Cleanup and Update. DropSpeedController counts successes from the compare
 * conditions it has subscribed to. Each Update it recomputes the drop speed from the start speed,
 * the highest tower and that count, then writes the result to the model.
 */
using System.Collections.Generic;

public abstract class AbstractRushLineHeightController : IUpdatable, ICleanup
{
	protected DataModelFloat _rushLineHeightModel;
	protected DataModelFloat _highestTowerModel;

	public AbstractRushLineHeightController( DataModelFloat rushLineHeightModel, DataModelFloat highestTowerModel )
	{
		_rushLineHeightModel = rushLineHeightModel;
		_highestTowerModel = highestTowerModel;
	}

	public virtual void Cleanup()
	{

	}

	public virtual void Update()
	{

	}
}

public class DropSpeedController : IUpdatable, ICleanup
{
	public const int SPEED_PER_TOWER_HEIGHT = 10;
	public const int SPEED_PER_DEAD_PLAYER = 2;

	protected DataModelFloat _dropSpeedModel;
	protected DataModelFloat _highestTowerModel;
	protected int _deadPlayerCount;
	private float _startSpeed;

	public bool useTowerHeight = true;
	public bool useDeadPlayerCount = true;
	public float speedPerDeadPlayer = 10f;
	public float speedPerTowerHeight = 2f;
	public float maxSpeed = -1;

	protected Dictionary< string, CompareConditionInt > _compareConditions = new Dictionary< string, CompareConditionInt >();

	public DropSpeedController( DataModelFloat dropSpeedModel, DataModelFloat highestTowerModel, float startSpeed )
	{
		_dropSpeedModel = dropSpeedModel;
		_highestTowerModel = highestTowerModel;
		_startSpeed = startSpeed;
		_deadPlayerCount = 0;
	}

	/// <summary>
	/// Unsubscribes from every condition but keeps the dictionary entries.
	/// </summary>
	public void Cleanup()
	{
		foreach( CompareConditionInt compareCondition in _compareConditions.Values )
		{
			compareCondition.success -= _HandleCompareConditionSuccess;
		}
	}
	
	/// <summary>
	/// Example: start speed 5 and a highest tower of 40 add 4; 2 dead players add another 4, for
	/// 13. A maxSpeed of 10 caps this at 10, while a maxSpeed of 0 or below applies no cap.
	/// </summary>
	public virtual void Update()
	{
		float speed = _startSpeed;

		if ( useTowerHeight == true )
		{
			speed += (_highestTowerModel.value / SPEED_PER_TOWER_HEIGHT );
		}

		if ( useDeadPlayerCount == true )
		{
			speed += ( _deadPlayerCount * SPEED_PER_DEAD_PLAYER );
		}

		if ( maxSpeed > 0 )
		{
			speed = UnityEngine.Mathf.Min( speed, maxSpeed );
		}

		_dropSpeedModel.value = speed;
	}

	public void AddCompareCondition( string id, CompareConditionInt compareCondition )
	{
		// Dictionary.Add throws on a duplicate id before the handler is subscribed.
		_compareConditions.Add( id, compareCondition );

		compareCondition.success += _HandleCompareConditionSuccess;
	}

	/// <summary>
	/// Each success adds one, and nothing in this class lowers the count.
	/// </summary>
	private void _HandleCompareConditionSuccess( AbstractCondition condition )
	{
		_deadPlayerCount++;
	}
}
