/// <summary>
/// A board's setup values, written before the board starts and fixed by Lock.
/// </summary>
public class GameSetupModel
{
	private float _brickHorizontalMoveLimit;
	private bool _locked;

	/// <summary>
	/// How far from the centre a falling brick may be moved; writes after Lock are ignored.
	/// </summary>
	public float brickHorizontalMoveLimit
	{
		get { return _brickHorizontalMoveLimit; }
		set
		{
			if (!_locked)
			{
				_brickHorizontalMoveLimit = value;
			}
		}
	}

	public void Lock()
	{
		_locked = true;
	}
}
