/*
 * Adds a checkpoint flag at each end of a line spell container. _Init creates and orients both
 * flags hidden, and it does so before calling the base init, because the base pieces build can
 * call _AddDecorations, which needs the flags to exist. _AddDecorations moves the flags to minus
 * and plus half the width and shows them. Collecting hides both flags before the base collected
 * animation starts.
 */
using UnityEngine;
using DG.Tweening;

public class EndlessRaceLineSpellContainer : LineSpellContainer
{
    private GameObject _leftFlag;
    private GameObject _rightFlag;
    private SpriteRenderer _rightFlagSprite;

    //--------------------------
    // PUBLIC METHODS
    //--------------------------
    public EndlessRaceLineSpellContainer(GameObject startParent, int widthIn) : base(startParent, widthIn)
	{
	
	}

    //--------------------------
    // PRIVATE METHODS
    //--------------------------
    protected override void _Init()
    {
        _leftFlag = Singleton<ResourceManager>.instance.InstantiateByName("LINE_SPELL_CHECKPOINT_FLAG", Vector3.zero, _gameObject);
        _rightFlag = Singleton<ResourceManager>.instance.InstantiateByName("LINE_SPELL_CHECKPOINT_FLAG", Vector3.zero, _gameObject);
        // The right flag is the same prefab as the left, so it is mirrored here: a 180 degree turn
        // about Y flips the whole flag, and its sprite child is then turned 180 about Z and placed
        // at a fixed local x.
        _rightFlagSprite = WBTools.FindChildByName(_rightFlag, "FlagSprite").GetComponent<SpriteRenderer>();
        _rightFlag.transform.Rotate(new Vector3(0, 180, 0));
        _rightFlagSprite.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
        Vector3 tempLocalPos = _rightFlagSprite.gameObject.transform.localPosition;
        tempLocalPos.x = -1.12f;
        _rightFlagSprite.gameObject.transform.localPosition = tempLocalPos;      

        // Both flags take the container's layer for their whole hierarchy, so they share the
        // container's layer.
        WBTools.SetLayerRecursively(_leftFlag, _gameObject.layer, WBTools.LayerType.ANY);
        WBTools.SetLayerRecursively(_rightFlag, _gameObject.layer, WBTools.LayerType.ANY);

        // The flags stay hidden until _AddDecorations has placed them.
        _leftFlag.SetActive(false);
        _rightFlag.SetActive(false);

        base._Init();
    }
    
    public override void PlayCollectedAnimation(Vector3 collisionPoint, string spellName, string spellDarkName = null)
    {
        // The flags are hidden first so they don't remain while the pieces fly off.
        _leftFlag.SetActive(false);
        _rightFlag.SetActive(false);

        base.PlayCollectedAnimation(collisionPoint, spellName, spellDarkName);
    }

    protected override void _AddDecorations()
    {
        // width is an int, so this is integer division: width 5 gives halfWidth 2, and the flags
        // go to x -2 and 2.
        float halfWidth = width / 2;
        // Only world x is changed; the flag keeps its world y and z.
        Vector3 leftFlagPosition = _leftFlag.transform.position;
        leftFlagPosition.x = -halfWidth;
        _leftFlag.transform.position = leftFlagPosition;

        Vector3 rightFlagPosition = _rightFlag.transform.position;
        rightFlagPosition.x = halfWidth;
        _rightFlag.transform.position = rightFlagPosition;

        _leftFlag.SetActive(true);
        _rightFlag.SetActive(true);
    }
}
