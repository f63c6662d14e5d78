/*
 * Drops a line spell container toward the tower after a delay, faster the higher it is above the
 * tower. It is active only between 5 units above the tower and 2 below the max collect height. It
 * starts inactive, and _Init forces that state onto the game object. Collecting restarts the
 * delay.
 */
using UnityEngine;
using DG.Tweening;

public class MoveDownLineSpellContainer : LineSpellContainer
{
    const float _GAP_BELOW_FINISH = 2;
    const float _GAP_ABOVE_TOWER = 5;

    public float moveDelay;

    private TowerHeightModel _towerHeightModel;
    private float _constantDropSpeed;
    private DataModelFloat _maxCollectHeight;
    private float _initialMoveDelay;
    private float _dropSpeed;

    //--------------------------
    // PUBLIC METHODS
    //--------------------------
    public MoveDownLineSpellContainer(DataModelFloat maxCollectHeight, TowerHeightModel towerHeightModel, GameObject startParent, int widthIn, float dropSpeed, float moveDownDelay) : base(startParent, widthIn)
	{
        _maxCollectHeight = maxCollectHeight;
        _towerHeightModel = towerHeightModel;
        _constantDropSpeed = dropSpeed;
        _initialMoveDelay = moveDelay = moveDownDelay;
        _dropSpeed = dropSpeed;
        // The field is written directly because the game object doesn't exist yet, and the setter
        // would touch it.
        _active = false;
	}
   

    //--------------------------
    // PRIVATE METHODS
    //--------------------------
    protected override void _Init()
    {
        base._Init();
        // Forced, since _active is already false and an unforced call would change nothing.
        _SetActive(active, true);
        _CheckVisibility();
    }

    public override void Update()
    {
        // increase the fall speed the further the container is above the tower
        float height = globalPosition.y - _towerHeightModel.value;
        // With the container at y 30 and the tower at 15, height is 15 - 9 = 6, so speed is the
        // constant plus 3.
        height = Mathf.Max(height - 9, 0);

        // skip the move delay if way out of sight
        if(height > 10)
        {
            moveDelay = 0;
        }
        _dropSpeed = _constantDropSpeed + height / 2;

        if (moveDelay > 0)
        {
            moveDelay -= Time.deltaTime;
        }
        else
        {
            _Move();
        }
        _CheckVisibility();
        base.Update();
    }

    public override void PlayCollectedAnimation(Vector3 collisionPoint, string spellName, string spellDarkName = null)
    {
        base.PlayCollectedAnimation(collisionPoint, spellName, spellDarkName);
        // After collection the container pauses for the full initial delay again.
        moveDelay = _initialMoveDelay;
    }

    private void _Move()
    {
        Vector3 moveToDown = globalPosition;
        // Moves in world space by speed × frame time.
        moveToDown.y -= _dropSpeed * Time.deltaTime;
        globalPosition = moveToDown;            
    }

    private void _CheckVisibility()
    {
        
        if(_maxCollectHeight != null)
        {
            // The first matching test wins. With max 50 and tower 10, y at or above 48 is
            // inactive, y from 15 up to 48 is active, and below 15 the state is left unchanged.
            if (localPosition.y >= _maxCollectHeight.value - _GAP_BELOW_FINISH)
            {
                active = false;
            }
            else if(localPosition.y >= _towerHeightModel.value + _GAP_ABOVE_TOWER)
            {
                active = true;
            }
        }
        else
        {
            // Without a max collect height the container is always active.
            active = true;
        }
    }
}
