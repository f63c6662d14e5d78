/*
 * Spawns dust where a just-placed brick rests on other colliders of its layer. Start completes at
 * once and listens for the brick's removal, which finishes the effect. Update counts frames after
 * Start. On the second frame it casts rays under the brick, spawns dust at each hit and finishes.
 */
using System.Collections.Generic;
using UnityEngine;

public class BrickImpactDustEffect : AbstractEffect, IPlacedBrickInjectable, IUpdatable {
	private Brick _brick;
	private int _frame;

	public BrickImpactDustEffect() : base() {	
	}

	protected override void _Cleanup() {
		if(_brick != null) {
			_brick.remove -= _HandleBrickRemoved;
		}
	}
	
	public void SetPlacedBrick(Brick brick) {
		_brick = brick;
	}
	
	public void Update() {
		if(_started) {
			++_frame;
		}
		if (_frame == 2) {
			_SpawnDust();
			
			_OnFinish();
		}
	}
	
	protected override void _Start() {
		if(_brick != null) {
			_brick.remove += _HandleBrickRemoved;
			_OnComplete();
		}
		else {
			_OnComplete();
			_OnFinish();
		}
	}
	
	void _SpawnDust() {
		List<RaycastHit2D> hits = _CheckColliderCollision(new List<Collider2D>(_brick.colliders));

		foreach( RaycastHit2D hit in hits) {
			GameObject dust = Singleton<ResourceManager>.instance.InstantiateByName("BRICK_IMPACT_DUST", hit.point);
			if(_brick.hasGameObject) {
				dust.layer = _brick.layer;
			}
		}
	}
	
	public override AbstractEffect Clone() {
		return new BrickImpactDustEffect();
	}
	
	/// <summary>
	/// For each collider, samples its bottom edge from bounds.min.x to bounds.max.x and casts 0.3
	/// units down, masked to the brick's layer, ignoring the brick's own colliders. Steps are 0.1
	/// until the first kept hit, then 0.5. Example: a collider spanning x 0 to 1 first hit at 0.3
	/// is next sampled at 0.8, then stops at 1.3.
	/// </summary>
	List<RaycastHit2D> _CheckColliderCollision(List<Collider2D> colliders) {
		float yDist = 0.3f;
		Vector2 direction = Vector2.down;
		List<RaycastHit2D> outHits = new List<RaycastHit2D>();
		foreach (Collider2D collider in colliders) {
			bool foundCollider = false;
			Vector2 vector = collider.bounds.min;
			float num = collider.bounds.max.x;
			while (vector.x <= num) {
				RaycastHit2D hit = Physics2D.Raycast(vector, direction, yDist , 1 << _brick.layer);
				if (hit.collider != null && !colliders.Contains(hit.collider) ) {
					foundCollider = true;
					outHits.Add(hit);
				}
				vector.x += foundCollider ? 0.5f : 0.1f;
			}
		}
		
		return outHits;
	}

	private void _HandleBrickRemoved(WorldObject worldObject) {
		_OnFinish();
	}
}
