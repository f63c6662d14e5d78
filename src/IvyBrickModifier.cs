/*
 * Binds touching bricks into one rigid ivy cluster. Apply adds the ivy graphic and sound and waits
 * for the brick's first collision. Update spreads the ivy one frame later. `_SpreadIvy` creates an
 * "IvyCluster" object with a single Rigidbody2D, reparents the source brick and every touching
 * brick under it, and tags each with an IvyChildBrickModifier. Existing clusters it touches are
 * absorbed into this one. FallApart reverses this, giving each child brick its own rigidbody back.
 * Cleanup runs FallApart, and destroying the brick destroys the cluster object.
 */
using UnityEngine;
using System.Collections.Generic;
public class IvyBrickModifier : AbstractBrickModifier, ITowerInjectable, IGameStatsInjectable
{
    /// <summary>
    /// Every brick in the cluster, this brick included (at distance 0); absorbed clusters add their
    /// members here.
    /// </summary>
    public List<IvyChildBrickModifier> children;
    private bool _fallingApart = false;
    private Tower _tower;

    private GameObject _ivyCluster;
    private Rigidbody2D _rigidBody;
    private int _framesSinceCollision;
    private GameStats _gameStats;
    private bool _collided;
    private AudioEffect _audioEffect;
    private ObjectDestroyedChecker _objectDestroyedChecker;

    public IvyBrickModifier () : base(null)
    {
    }

    public Brick brick
    {
        get 
        {
            return _brick;
        }
    }

    /// <summary>
    /// True only when the cluster's rigidbody exists and is static; the setter does nothing before
    /// spreading or after falling apart.
    /// </summary>
    public bool solid
    {
        get 
        {
            if (_rigidBody != null)
            {
                return _rigidBody.bodyType == RigidbodyType2D.Static;
            }
            return false;
        }
        set 
        {
            if (_rigidBody != null)
            {
                _rigidBody.bodyType = value ? RigidbodyType2D.Static : RigidbodyType2D.Dynamic;
            }
        }
    }

    public override void Cleanup()
    {
        if (_audioEffect != null)
        {
            _audioEffect.Cleanup();
        }

        if (_brick != null)
        {
            _brick.collisionEnter -= _HandleBrickCollided;
            _brick.modifierApply -= _HandleModifierApply;
        }

        if (_objectDestroyedChecker != null)
        {
            _objectDestroyedChecker.objectDestroyed -= _HandleBrickDestroyed;
        }

        // Removing the source modifier always breaks the cluster up.
        FallApart();
    }

    public void FallApart(IvyChildBrickModifier originatingChild = null)
    {
        if (_fallingApart) {
            return;
        }
        // The flag is set before the loop so that calls back into FallApart, such as
        // IvyChildBrickModifier.Cleanup when a child is removed, return at once.
        _fallingApart = true;
        if (_ivyCluster != null) {
            var childrenArray = children.ToArray();
            foreach (var child in childrenArray) {
                // The child that started the break-up keeps its current parent; every other child
                // brick moves up to the cluster's own parent.
                if (originatingChild == null || child != originatingChild) {
                    child.brick.SetParent(_ivyCluster.transform.parent);
                }
                child.brick.RemoveParentRigidbody();
                child.brick.RestoreRigidBody();
                child.brick.RemoveModifier(child);
            }
            if (_rigidBody != null) {
                Object.Destroy(_rigidBody);
                _rigidBody = null;
            }
        }
    }

    public override void Apply()
    {
        if (brick.hasGameObject)
        {
            _brick.collisionEnter += _HandleBrickCollided;

            _objectDestroyedChecker = brick.gameObject.AddComponent<ObjectDestroyedChecker>();
            _objectDestroyedChecker.objectDestroyed += _HandleBrickDestroyed;

            _brick.AddChild(new BrickChildStruct(_brick.resourceId + "_IVY", true));

			_audioEffect = new RandomAudioEffect(new[] 
			{
				"SFX_IVY_1",
				"SFX_IVY_2",
				"SFX_IVY_3",
				"SFX_IVY_4"
			});
            _audioEffect.Start();
        }
        _OnComplete();
    }

    /// <summary>
    /// Once a collision sets `_collided`, the counter goes 0→1 on the next Update and spreads on
    /// the one after, so `_SpreadIvy` runs exactly once. The counter then stops at 2.
    /// </summary>
    public override void Update()
    {
        if (_framesSinceCollision == 1)
        {
            _SpreadIvy();
        }

        if (_collided && _framesSinceCollision < 2)
        {
            _framesSinceCollision++;
        }
    }

    public void SetTower(Tower tower)
    {
        _tower = tower;
    }

    public void SetGameStats(GameStats gameStats)
    {
        _gameStats = gameStats;
    }

    public override AbstractBrickModifier Clone()
    {
        return new IvyBrickModifier();
    }

    private void _SpreadIvy()
    {
        children = new List<IvyChildBrickModifier>();
        List<TowerPart> touchingBricks = _tower.GetTowerPartsTouching(_brick);
        _ivyCluster = new GameObject();
        _ivyCluster.name = "IvyCluster";
        _ivyCluster.transform.SetParent(_brick.parent);
        _ivyCluster.transform.localPosition = new Vector3(_brick.x, _brick.y);
        _rigidBody = _ivyCluster.AddComponent<Rigidbody2D>();

        // A solid source brick makes the whole cluster static; any solid member added below does
        // the same.
        if(_brick.solid)
        {
            _rigidBody.bodyType = RigidbodyType2D.Static;
        }
        
        // The source brick gets a child modifier with distance 0 and no graphic, because Apply
        // already added its ivy graphic.
        IvyChildBrickModifier ivyModifier = new IvyChildBrickModifier(this, 0, false);
        children.Add(ivyModifier);
        // Each member's own rigidbodies are replaced by the shared cluster body, so the group
        // moves as one.
        _brick.RemoveRigidBodies();
        _brick.AddParentRigidBody(_ivyCluster.GetComponent<Rigidbody2D>());
        _brick.SetParent(_ivyCluster.transform);
        _brick.ApplyModifier(ivyModifier);

        foreach (TowerPart part in touchingBricks)
        {
            if (part == _brick)
            {
                continue;
            }

            if (part is Brick)
            {
                Brick brick = (Brick)part;
                ivyModifier = brick.GetModifier<IvyChildBrickModifier>();
                if (ivyModifier == null) {
                    // The distance from the source sets the child's graphic delay; for example, an
                    // offset of (3, 4) gives 5, which the child turns into 0.5 s.
                    float x = brick.x-_brick.x;
                    float y = brick.y-_brick.y;
                    _rigidBody.mass += brick.mass;
                    ivyModifier = new IvyChildBrickModifier(this, Mathf.Sqrt(x*x+y*y));
                    children.Add(ivyModifier);
                    brick.RemoveRigidBodies();
                    brick.AddParentRigidBody(_ivyCluster.GetComponent<Rigidbody2D>());
                    brick.SetParent(_ivyCluster.transform);
                    brick.ApplyModifier(ivyModifier);
                    if(brick.solid)
                    {
                        _rigidBody.bodyType = RigidbodyType2D.Static;
                    }
                }
                else{
                    // A touching brick already in this cluster is skipped. A brick from another
                    // cluster pulls that whole cluster in, and its mass is added to this one.
                    IvyBrickModifier otherIvyBrickModifier = ivyModifier.parentIvyBrickModifier;
                    if(otherIvyBrickModifier == this)
                    {
                        continue;
                    }
                    foreach (IvyChildBrickModifier childModifier in otherIvyBrickModifier.children) {
                        children.Add(childModifier);
                        childModifier.parentIvyBrickModifier=this;
                        childModifier.brick.SetParent(_ivyCluster.transform);
                        childModifier.brick.AddParentRigidBody(_ivyCluster.GetComponent<Rigidbody2D>());
                        if(childModifier.brick.solid)
                        {
                            _rigidBody.bodyType = RigidbodyType2D.Static;
                        }
                    }
                    _rigidBody.mass += otherIvyBrickModifier._rigidBody.mass;
                    // The other cluster's list is cleared before its modifier is removed. If that
                    // removal runs its FallApart, there are no children left to release, since
                    // they now belong here.
                    otherIvyBrickModifier.children.Clear();
                    otherIvyBrickModifier.brick.RemoveModifier(otherIvyBrickModifier);
                }
            }
        }
        if (_gameStats != null) {
            // Records the largest cluster size seen, counted as children, source brick included.
            _gameStats.maxIvyBricksConnected.value = Mathf.Max(_gameStats.maxIvyBricksConnected.value, children.Count);
        }
        // Replays the random ivy effect created in Apply as the ivy spreads.
        _audioEffect.Start();
        // Subscribed only after spreading, so a brick that turns solid later makes the cluster
        // static.
        _brick.modifierApply += _HandleModifierApply;
    }

    private void _HandleBrickCollided(Brick obj, Collision2D collision)
    {
        // Only the first collision matters, so the handler detaches itself.
        _brick.collisionEnter -= _HandleBrickCollided;
        _collided = true;
    }

    private void _HandleModifierApply(AbstractBrickModifier modifier)
    {
        if (_rigidBody != null && _brick.solid) {
            _rigidBody.bodyType = RigidbodyType2D.Static;
        }
    }

    private void _HandleBrickDestroyed()
    {
        _objectDestroyedChecker.objectDestroyed -= _HandleBrickDestroyed;
        Object.Destroy(_objectDestroyedChecker);

        if (_ivyCluster != null)
        {
            // The cluster object is destroyed together with the brick; clearing the field also
            // makes FallApart skip the child release.
            Object.Destroy(_ivyCluster);
            _ivyCluster = null;
        }
    }
}
