/*
 * Lays out a horizontal row of spell container pieces, one per unit of width, with a box trigger
 * spanning them. It reports tower contact and trigger exit. When collected, it flies its pieces
 * and one or two spell icons toward the wizard's HUD. Setting width rebuilds the pieces, but only
 * once initialized, so a width given to the constructor takes effect in _Init. Collection raises
 * playCollectedAnimation, pops the icons, and starts every piece. It counts piece callbacks to
 * raise collectedAnimationComplete on the first start and collectedAnimationFinished when all are
 * done. Subclasses add extras through _AddDecorations after each rebuild.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class LineSpellContainer : WorldObject, IWizardInjectable, IForegroundLayerInjectable
{
    /// <summary>
    /// Nine colours, each at alpha 192/255. Pieces receive a fraction stepping by 1/9 rather than
    /// an index into this array.
    /// </summary>
    public static Color[] _COLORS = new Color[]{new Color(255/255f, 41/255f, 117/255f, 192/255f), new Color(194/255f, 48/255f, 255/255f, 192/255f), new Color(40/255f, 151/255f, 255/255f, 192/255f), new Color(58/255f, 255/255f, 255/255f, 192/255f),
        new Color(27/255f, 255/255f, 140/255f, 192/255f), new Color(168/255f, 255/255f, 65/255f, 192/255f), new Color(255/255f, 243/255f, 58/255f, 192/255f), new Color(255/255f, 137/255f, 58/255f, 192/255f),
        new Color(255/255f, 58/255f, 58/255f, 192/255f) };

	public event Action<LineSpellContainer, Vector3> collideWithTower;
    public event Action<LineSpellContainer> triggerExit;
    public event Action<LineSpellContainer, Vector3> collectedAnimationFinished;
    public event Action<LineSpellContainer, Vector3> collectedAnimationComplete;
    public event Action<Vector3, string, string> playCollectedAnimation;
    public event Action<bool> activeChange;

    /// <summary>
    /// Null until the pieces are built, and again after cleanup.
    /// </summary>
    private List<SpellContainerPiece> _pieces;
    /// <summary>
    /// _startedCount and _finishedCount are raised by the piece callbacks to detect the first start
    /// and the last finish.
    /// </summary>
    private int _finishedCount = 0;
    private int _startedCount = 0;
    protected int _foregroundLayer;
    private float _ICON_SCALE = 1.5f;

    private float _x;
    private float _y;
    private int _width;

    private AbstractWizard _wizard;

    private CollisionHandler _collisionHandler;
    private BoxCollider2D _collider;

    /// <summary>
    /// Protected so a subclass can start inactive by writing the field before the game object
    /// exists.
    /// </summary>
    protected bool _active = true;

    /// <summary>
    /// Becomes true in PlayCollectedAnimation.
    /// </summary>
    public bool collected { get; private set; }

    //--------------------------
    // PUBLIC METHODS
    //--------------------------
    public LineSpellContainer(GameObject startParent = null, int widthIn = -1) : base(startParent)
	{
        // The setter calls _InitPieces, which returns early unless the container is already
        // initialized; _Init builds the pieces later.
        width = widthIn;
	}

    public int width { get { return _width; } set { _SetWidth(value); } }
    public bool active { get { return _active; } set { _SetActive(value); } }

    //--------------------------
    // PRIVATE METHODS
    //--------------------------
    protected override void _Init()
    {
        base._Init();
        _InitPieces();
    }

    private void _InitPieces()
    {
        // The default width of -1, or 0, builds nothing.
        if(!initialized || width <= 0)
        {
            return;
        }

        // A rebuild first unsubscribes from and cleans up the old pieces.
        _CleanupPieces();

        _pieces = new List<SpellContainerPiece>();
        // The fraction starts at 0 and grows by 1/9 per piece: width 3 gives 0, 0.111 and 0.222.
        float colorIndex = 0;  

        _collider = _gameObject.GetComponentInChildren<BoxCollider2D>();
        _collisionHandler = _gameObject.AddComponent<CollisionHandler>();
        // triggerStay is routed to the enter handler, so tower contact is reported on every
        // physics step of the overlap, not just on entry.
        _collisionHandler.triggerStay += _HandleTriggerEnter;
        _collisionHandler.triggerExit += _HandleTriggerExit;

        // The collider begins at the origin and spans width units, matching pieces centered at i +
        // 0.5; for width 5, offset x 2.5, size 5.
        _collider.offset = new Vector2(width / 2f, 0);
        _collider.size = new Vector2(width, 1);

        for (int i = 0; i < width; i++)
        {
            GameObject spellLinePieceContainer = _CreateSpellLinePiece();
            _pieces.Add(new SpellContainerPiece(spellLinePieceContainer, colorIndex));
            // Piece centres are 0.5, 1.5, up to width minus 0.5, which fill the collider's span.
            _pieces[i].x = i + 0.5f;
            _pieces[i].moveStart += _HandlePieceMoveStart;
            _pieces[i].moveDone += _HandlePieceMoveDone;
            colorIndex += 1f / _COLORS.Length;
        }
        // Runs after the pieces exist, so decorations can rely on the final width.
        _AddDecorations();
    }

    public override void Cleanup()
    {
        _CleanupPieces();

        if(_collisionHandler != null)
        {
            _collisionHandler.triggerStay -= _HandleTriggerEnter;
            _collisionHandler.triggerExit -= _HandleTriggerExit;
            GameObject.Destroy(_collisionHandler);
            _collisionHandler = null;
        }

        base.Cleanup();
    }

    private void _CleanupPieces()
    {
        if (_pieces != null)
        {
            for (int i = 0; i < _pieces.Count; i++)
            {
                _pieces[i].moveStart -= _HandlePieceMoveStart;
                _pieces[i].moveDone -= _HandlePieceMoveDone;
                _pieces[i].Cleanup();
            }
            _pieces = null;
        }
    }

    public override void Update()
    {
        base.Update();
        // Pieces are plain objects that this container advances each frame.
        UpdatePieces();
    }

    public void UpdatePieces()
    {
        if (_pieces != null)
        {
            for (int i = 0; i < _pieces.Count; i++)
            {
                _pieces[i].Update();
            }
        }
    }

    public virtual void PlayCollectedAnimation(Vector3 collisionPoint, string spellName, string spellDarkName = null)
    {
        _OnPlayCollectedAnimation(collisionPoint, spellName, spellDarkName);

        AbstractSpell spell = Singleton<SpellManager>.instance.GetSpell(spellName);
        AbstractSpell spellDark = null;

        if(spellDarkName != null)
        {
           spellDark = Singleton<SpellManager>.instance.GetSpell(spellDarkName);
        }
        
        // A lone icon sits 5 above the collision point. With a dark spell, the light icon shifts
        // to x -2 and the dark one to x +2. A collision at (10, 3) gives (8, 8) and (12, 8).
        Vector3 whiteSpellPos = collisionPoint + new Vector3(0, 5);

        if(spellDark != null)
        {
            whiteSpellPos = collisionPoint + new Vector3(-2, 5);
        }

        Vector3 spellDarkPos = collisionPoint + new Vector3(2, 5);

        _ShowSpellIcon(spell, whiteSpellPos);
        if(spellDark != null)
        {
            _ShowSpellIcon(spellDark, spellDarkPos);
        }

        collected = true;

        Vector3 targetPosition = whiteSpellPos;

        // With a dark spell, even-index pieces fly to the dark icon and odd ones to the light
        // icon: for width 4, pieces 0 and 2 go dark and 1 and 3 go light. The pieces must already
        // be built, or _pieces is null here.
        for (int i = 0; i < _pieces.Count; i++)
        {
            targetPosition = whiteSpellPos;

            if (i % 2 == 0 && spellDark != null)
            {
                targetPosition = spellDarkPos;
            }

            _pieces[i].StartAnimation(collisionPoint, targetPosition);
        }
    }

    protected void _SetActive(bool value, bool forced = false)
    {
        // forced pushes the current value onto the game object and raises activeChange even when
        // nothing changed.
        if (_active != value || forced)
        {
            _active = value;
            _gameObject.SetActive(_active);
            _OnActiveChange(_active);
        }
    }

    public float GetTop()
    {
        if (_collider != null)
        {
            // Returns the world-space top of the trigger. Before the pieces are built it falls
            // back to the container's global y.
            return _collider.bounds.max.y;
        }
        return globalPosition.y;
    }

    public void SetWizard(AbstractWizard wizard)
    {
        _wizard = wizard;
    }

    public void SetForegroundLayer(int foregroundLayer)
    {
        _foregroundLayer = foregroundLayer;
    }

    private GameObject _CreateSpellLinePiece()
    {
        GameObject newPiece = Singleton<ResourceManager>.instance.InstantiateByName("LINE_SPELL_CONTAINER_PIECE", Vector3.zero, _gameObject);
        WBTools.SetLayerRecursively(newPiece, _gameObject.layer, WBTools.LayerType.ANY);
        return newPiece;
    }

    private void _ShowSpellIcon(AbstractSpell spell, Vector3 targetPos)
    {
        GameObject parent = null;
        // The icon is parented to the container's parent, not to the container itself.
        if(_gameObject.transform.parent != null)
        {
            parent = _gameObject.transform.parent.gameObject;
        }

        GameObject spellIcon = Singleton<ResourceManager>.instance.InstantiateByName("SPELL_ICON_BG", Vector3.zero, parent);
        spellIcon.name = "SpellIcon";
        if (spell.light)
        {
            Singleton<ResourceManager>.instance.InstantiateByName(ResourceName.WIZARD_ + "WHITE_SPELL_SLOT_BG", Vector3.zero, spellIcon);
        }
        else
        {
            Singleton<ResourceManager>.instance.InstantiateByName(ResourceName.WIZARD_ + "BLACK_SPELL_SLOT_BG", Vector3.zero, spellIcon);
        }

        GameObject  spellIconImage = Singleton<ResourceManager>.instance.InstantiateByName(ResourceName.WIZARD_ + spell.iconResource, Vector3.zero, spellIcon);
        SpriteRenderer spriteRenderer = spellIconImage.GetComponent<SpriteRenderer>();
        // Sorting order 2 orders the icon image within its layer.
        spriteRenderer.sortingOrder = 2;

        spellIcon.transform.position = targetPos;
        // The icon starts invisible at scale 0 and grows to 1.5 over 0.3 s after a 0.4 s delay
        // before the fly-out begins.
        spellIcon.transform.localScale = Vector3.zero;
        spellIcon.transform.DOScale(_ICON_SCALE, 0.3f).SetEase(Ease.OutBack).SetDelay(0.4f).OnComplete(()=> _HandleIconMoveInComplete(spellIcon));
        // Applied after every child is created, so the whole icon hierarchy moves to the
        // foreground layer.
        WBTools.SetLayerRecursively(spellIcon, _foregroundLayer, WBTools.LayerType.ANY);
    }

    protected virtual void _AddDecorations()
    {

    }

    //--------------------------
    // EVENTS
    //--------------------------

    private void _OnCollectedAnimComplete(Vector3 collisionPoint)
    {
        if (collectedAnimationComplete != null)
        {
            collectedAnimationComplete(this, collisionPoint);
        }
    }

    private void _OnCollectedAnimFinished(Vector3 collisionPoint)
    {
        if (collectedAnimationFinished != null)
        {
            collectedAnimationFinished(this, collisionPoint);
        }
    }

    private void _OnCollideWithTower(LineSpellContainer spellContainer, Vector3 position)
    {
        if (collideWithTower != null)
        {
            // Raised with this container as sender; the spellContainer argument isn't forwarded.
            collideWithTower(this, position);
        }
    }

    private void _OnPlayCollectedAnimation(Vector3 collisionPoint, string spellName, string spellDarkName)
    {
        if (playCollectedAnimation != null)
        {
            playCollectedAnimation(collisionPoint, spellName, spellDarkName);
        }
    }

    private void _OnActiveChange(bool value)
    {
        if (activeChange != null)
        {
            activeChange(value);
        }
    }

    //--------------------------
    // EVENT HANDLERS
    //--------------------------

    private void _HandleIconMoveInComplete(GameObject spellIcon)
    {
        // After a 0.3 s pause, three 0.3 s tweens run together: a 360 degree spin, a shrink to 0,
        // and a move to the wizard HUD icon container. The icon is destroyed when the move ends.
        // SetWizard must have been called.
        spellIcon.transform.DORotate(new Vector3(0, 0, 360), 0.3f, RotateMode.LocalAxisAdd).SetDelay(0.3f).SetEase(Ease.InBack);
        spellIcon.transform.DOScale(0, 0.3f).SetDelay(0.3f).SetEase(Ease.InBack);
        spellIcon.transform.DOMove(_wizard.wizardHUD.spellView.iconContainer.transform.position, 0.3f).SetDelay(0.3f).SetEase(Ease.InBack).OnComplete(()=> _HandleIconMoveOutComplete(spellIcon));
    }

    private void _HandleIconMoveOutComplete(GameObject spellIcon)
    {
        GameObject.Destroy(spellIcon);
    }

    private void _HandlePieceMoveStart(SpellContainerPiece spellContainerPiece)
    {
        // Each handler detaches itself, so a piece counts once however often it fires.
        spellContainerPiece.moveStart -= _HandlePieceMoveStart;
        _startedCount++;
        if(_startedCount == 1)
        {
            // The event named Complete fires on the first piece start; Finished fires when the
            // last piece is done.
            _OnCollectedAnimComplete(Vector3.zero); 
        }
    }

    private void _HandlePieceMoveDone(SpellContainerPiece spellContainerPiece)
    {
        spellContainerPiece.moveDone -= _HandlePieceMoveDone;
        _finishedCount++;
        // Fires once the count reaches the piece count of the current row.
        if(_finishedCount >= _pieces.Count)
        {
            _OnCollectedAnimFinished(Vector3.zero); 
        }
    }

    private void _HandleTriggerEnter(Collider2D obj)
    {
        if(obj.tag == "tower")
        {
            // The contact point keeps the tower's x and z but uses the top of its collider bounds
            // for y.
            Vector3 towerWorldPos = obj.transform.position;
            towerWorldPos.y = obj.bounds.max.y;
            _OnCollideWithTower(this, towerWorldPos);
        }
    }

    private void _HandleTriggerExit(Collider2D obj)
    {
        // Fires for any collider leaving, with no tag check.
        if (triggerExit != null)
        {
            triggerExit(this);
        }
    }

    private void _SetWidth(int value)
    {
        _width = value;
        // Stores the width before rebuilding, because _InitPieces reads it.
        _InitPieces();
    }
}
