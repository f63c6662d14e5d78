/*
 * Fades a bubble graphic in over a delay and then swaps itself for a BubbleBrickModifier, unless a
 * collision cancels it first. Apply creates the bubble sprite fully transparent and attaches it to
 * the brick with the brick's rotation and layer. It also subscribes to collisions. Cleanup
 * destroys the sprite and unsubscribes.
 */
using UnityEngine;

public class PreBubbleBrickModifier : AbstractBrickModifier, IGameStatsInjectable
{
	private Tower _tower;
	private GameStats _gameStats;
	private string _resourceName;
	private float _time;
	private float _maxTime = 2.0f;
	private float _scale = 1.0f;

	private GameObject _bubbleObject;
	private SpriteRenderer _bubbleRenderer;

	public PreBubbleBrickModifier(float delay, Tower tower, string resourceName, float scale = 1.0f) : base(null)
	{
		_tower = tower;
		_resourceName = resourceName;
		_scale = scale;
		
		_time = 0.0f;
		_maxTime = delay;
	}

	public override void Cleanup()
	{
		Object.Destroy(_bubbleObject);
		
		if (_brick != null)
		{
			_brick.collisionEnter -= _HandleBrickCollision;
		}
	}
	
	public override void Apply()
	{
		_bubbleObject = ResourceManager.instance.InstantiateByName(_resourceName, Vector3.zero);
		_bubbleRenderer = _bubbleObject.GetComponent<SpriteRenderer>();
		_bubbleRenderer.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

		_brick.AddGraphic(_bubbleObject);
		_bubbleObject.transform.rotation = _brick.rotation;
		
		if (_brick.hasGameObject)
		{
			WBTools.SetLayerRecursively(_bubbleObject, _brick.layer);
		}
		
		_brick.collisionEnter += _HandleBrickCollision;
	}

	public void SetGameStats(GameStats gameStats)
	{
		_gameStats = gameStats;
	}

	public override AbstractBrickModifier Clone()
	{
		return new PreBubbleBrickModifier(_maxTime, _tower, _resourceName, _scale);
	}
	
	public override void Update()
	{
		_time += Time.deltaTime;
		
		if (_bubbleRenderer != null)
		{
			// Alpha is elapsed time over the delay: 0.5 s into a 2 s delay gives alpha 0.25.
			_bubbleRenderer.color = new Color(1.0f, 1.0f, 1.0f, _time / _maxTime);
		}
		
		if (_time >= _maxTime)
		{
			// The bubble takes the brick's current scale. Game stats are passed on by hand because
			// this modifier is created here rather than injected.
			BubbleBrickModifier bubbleBrickModifier = new BubbleBrickModifier(_tower, _resourceName, _brick.scale);
			bubbleBrickModifier.SetGameStats(_gameStats);
			_brick.ApplyModifier(bubbleBrickModifier);
			_brick.RemoveModifier(this);
		}
	}
	
	private void _HandleBrickCollision(Brick obj, Collision2D collision)
	{
		// Cancels when the hit collider maps, through the collider registry, to the tower's last
		// brick, or when the other object is tagged "currentBrick".
		TowerPart towerPart = TowerPartColliderManager.GetTowerPart(collision.collider);
		Brick lastBrick = _tower.GetLastBrick();
		if (lastBrick != null && lastBrick == towerPart)
		{
			_brick.RemoveModifier(this);
		}
		else if (collision.gameObject.tag == "currentBrick")
		{
			_brick.RemoveModifier(this);
		}
	}

}
