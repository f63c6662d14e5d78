/*
 * Steers bricks automatically through fixed, scripted move sets. Init builds the list of sets from
 * a debug setting and requests downward movement. Each SetCurrentBrick picks the next set in a
 * cycle and issues its first move. Later moves are chained: the rotated and movedHorizontal events
 * only raise a flag, and the next Update issues the following move. A set therefore advances one
 * step each time BrickControl reports a rotation or horizontal move.
 */
using System.Collections.Generic;

public class AutoBuildAIBehavior : AbstractAIBehavior
{
	const float _BRICK_DROP_SPEED = 50f;

	private List<string[]> _moveSets;

	/// <summary>
	/// Starts at -1 so that the first SetCurrentBrick advances it to set 0.
	/// </summary>
	private int _currentMoveSetIndex = -1;
	private int _currentMoveSetMoveIndex;

	private bool _nextMove;

	public AutoBuildAIBehavior() {}

	public override void Init(BrickControl brickControl)
	{
		base.Init(brickControl);
	
		_moveSets = new List<string[]>();

		int autoBuildBricksSet = Settings.debug.autoBuildBricksSet;

		// Setting 2 builds this block of five sets five times and then appends five more sets
		// below, 30 in all. Any other value builds a single block of five.
		for (int i = (autoBuildBricksSet == 2 ? 5 : 1); i > 0 ; i-- )
		{

			// Move to left, then to right. Repeat.
			_moveSets.Add(new string[] { "MOVE_LEFT", "MOVE_LEFT", "MOVE_LEFT", "MOVE_LEFT", "MOVE_LEFT" });
			_moveSets.Add(new string[] { "MOVE_RIGHT", "MOVE_RIGHT", "MOVE_RIGHT", "MOVE_RIGHT", "MOVE_RIGHT" });

			if (autoBuildBricksSet == 1)
			{
				// Rotate left, then move to left, then to right. Repeat.
				_moveSets.Add(new string[] { "ROTATE_LEFT" });
				_moveSets.Add(new string[] { "ROTATE_LEFT", "MOVE_LEFT", "MOVE_LEFT", "MOVE_LEFT", "MOVE_LEFT", "MOVE_LEFT", "MOVE_LEFT", "MOVE_LEFT" });
				_moveSets.Add(new string[] { "ROTATE_LEFT", "MOVE_RIGHT", "MOVE_RIGHT", "MOVE_RIGHT", "MOVE_RIGHT", "MOVE_RIGHT", "MOVE_RIGHT", "MOVE_RIGHT" });
			}
			else
			{
				// Rotate left
				_moveSets.Add(new string[] { "ROTATE_LEFT" });
				_moveSets.Add(new string[] { "ROTATE_LEFT", "MOVE_LEFT", "MOVE_LEFT", "MOVE_LEFT", "MOVE_LEFT", "MOVE_LEFT" });
				_moveSets.Add(new string[] { "ROTATE_LEFT", "MOVE_RIGHT", "MOVE_RIGHT", "MOVE_RIGHT", "MOVE_RIGHT", "MOVE_RIGHT" });

			}
		}

		if (Settings.debug.autoBuildBricksSet == 2)
		{
			_moveSets.Add(new string[] { "MOVE_LEFT", "MOVE_LEFT", "MOVE_LEFT", "MOVE_LEFT", "MOVE_LEFT" });
			_moveSets.Add(new string[] { "MOVE_RIGHT", "MOVE_RIGHT", "MOVE_RIGHT", "MOVE_RIGHT", "MOVE_RIGHT" });
			// An empty set issues no move, so that brick gets no steering.
			_moveSets.Add (new string[] { });
			_moveSets.Add(new string[] { "MOVE_LEFT", "MOVE_LEFT", "MOVE_LEFT", "MOVE_LEFT", "MOVE_LEFT", "MOVE_LEFT", "MOVE_LEFT" });
			_moveSets.Add(new string[] { "ROTATE_LEFT", "MOVE_RIGHT", "MOVE_RIGHT", "MOVE_RIGHT", "MOVE_RIGHT", "MOVE_RIGHT", "MOVE_RIGHT", "MOVE_RIGHT" });
		}

		_brickControl.MoveDown(1);
	}
	
	public override void Cleanup()
	{
		_brickControl.MoveDown(0);
		base.Cleanup();
	}

	public override void Update () 
	{		
		if (_nextMove)
		{
			_nextMove = false;
			_ExecuteNextMove();
		}
	}

	public override void SetCurrentBrick (Brick brick)
	{
		base.SetCurrentBrick(brick);
		// Wraps to 0 after the last set, so the sets repeat in order for as long as new bricks
		// arrive.
		if (++_currentMoveSetIndex >= _moveSets.Count)
		{
			_currentMoveSetIndex = 0;
		}
		_currentMoveSetMoveIndex = 0;
		_ExecuteNextMove();
	}

	private void _ExecuteNextMove()
	{
		string[] moveSet = _moveSets[_currentMoveSetIndex];

		if (moveSet != null && _currentMoveSetMoveIndex < moveSet.Length)
		{
			string nextMove = moveSet[_currentMoveSetMoveIndex++];

			if (nextMove == "MOVE_LEFT") 
			{
				_brickControl.MoveHorizontal(-1f);
			}
			else if (nextMove == "MOVE_RIGHT") 
			{
				_brickControl.MoveHorizontal(1f);
			}
			else if (nextMove == "ROTATE_LEFT") 
			{
				_brickControl.Rotate(-1f);
			}
			else if (nextMove == "ROTATE_RIGHT") 
			{
				_brickControl.Rotate(1f);
			}
			
			// The input is set and then reset to 0 in the same call, so each entry acts as one
			// discrete press rather than a held input.
			_brickControl.MoveHorizontal(0);
			_brickControl.Rotate(0);
		}
	}
	
	protected override void _HandleRotated(Brick brick, float obj)
	{
		_nextMove = true;
	}

	protected override void _HandleMovedHorizontal(float obj)
	{
		_nextMove = true;
	}
}
