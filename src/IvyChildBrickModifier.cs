/*
 * Marks a brick as a member of an ivy cluster and keeps a reference to the IvyBrickModifier that
 * owns it; that reference is reassigned when clusters merge. With the graphic enabled, Apply
 * starts a timer of distance ÷ 10 seconds that Update advances. When it ends, the ivy graphic is
 * added and the modifier completes, so ivy appears to spread outward from the source. Without the
 * graphic it completes at once. Cleanup makes the owner fall apart, passing itself as the
 * originating child.
 */
using DG.Tweening;
using UnityEngine;
public class IvyChildBrickModifier : AbstractBrickModifier
{
    private float _distanceToSource;
    private IvyBrickModifier _parentIvyBrickModifier;
    private bool _showGraphic;
    private Timer _timer;
    
    public IvyChildBrickModifier (IvyBrickModifier parentIvyBrickModifierIn, float distanceToSource, bool showGraphic = true) : base(null)
    {
        _showGraphic = showGraphic;
        _parentIvyBrickModifier = parentIvyBrickModifierIn;
        _distanceToSource = distanceToSource;
        _showGraphic = showGraphic;
    }

    public IvyBrickModifier parentIvyBrickModifier 
    {
        get 
        {
            return _parentIvyBrickModifier;
        }
        set
        {
            _parentIvyBrickModifier = value;
        }
    }

    public Brick brick
    {
        get 
        {
            return _brick;
        }
    }

    public override void Cleanup ()
    {
        if (_parentIvyBrickModifier != null) {
            _parentIvyBrickModifier.FallApart(this);
        }

        _CleaupTimer();

        base.Cleanup();
    }

    private void _CleaupTimer()
    {
        if (_timer != null)
        {
            _timer.complete -= _HandleTimerComplete;
            // Dropping the timer also stops Update from advancing it.
            _timer = null;
        }
    }

    public override void Apply ()
    {
        if (_showGraphic) {
            // Example: a brick 5 units from the source shows its ivy after 0.5 s; the source
            // itself uses no timer.
            _timer = new Timer(_distanceToSource / 10);
            _timer.complete += _HandleTimerComplete;
        }
        else {
            _OnComplete();
        }
    }

    public override void Update ()
    {
        if (_timer != null) 
        {
            _timer.Update();
        }
    }

    public override AbstractBrickModifier Clone ()
    {
        // The clone shares the same owner and distance, so it belongs to the same cluster.
        return new IvyChildBrickModifier(_parentIvyBrickModifier, _distanceToSource, _showGraphic);
    }

    private void _HandleTimerComplete(Timer timer)
    {
        _CleaupTimer();
        _brick.AddChild(new BrickChildStruct(_brick.resourceId + "_IVY", false));
        _OnComplete();
    }
}
