/*
 * Declares shared input, comparison, leaderboard and networking types: an InControl listener
 * contract that yields a BindingSource for a device, reasons a binding can be rejected, stick and
 * d-pad axis ids, comparison and value-direction options, and leaderboard scopes.
 */
using UnityEngine;

namespace InControl
{
	public interface BindingSourceListener
	{
		void Reset();
		BindingSource Listen( BindingListenOptions listenOptions, InputDevice device );
	}

	public enum BindingSourceRejectionType
	{
		None,
		DuplicateBindingOnAction,
		DuplicateBindingOnActionSet,
	}
}

public enum AxisInputControlType
{
	LeftStickX = 521,
	LeftStickY = 522,
	RightStickX = 523,
	RightStickY = 524,
	DPadX = 525,
	DPadY = 526,
	Count = 527
}

public enum ComparisonType
{
    EQUAL = 0,
    NOT_EQUAL = 5,
    LESS_THAN = 10,
    LESS_THAN_OR_EQUAL = 15,
    GREATER_THAN = 20,
    GREATER_THAN_OR_EQUAL = 25,
}

public enum ValueDirection {
    NONE = 0,
    ASCENDING = 1,
    DESCENDING = -1,
    FREE = 2
}

public enum LeaderboardType {
    GLOBAL,
    FRIENDS,
    WEEKLY,
    MONTHLY
}

/// <summary>
/// Pairs a UnityEngine.Networking message with its originating connection and an authorized flag so
/// it can be held and handled after arrival.
/// </summary>
struct QueuedMessage
{
    public UnityEngine.Networking.MessageBase message;
    public bool authorized;
    public UnityEngine.Networking.NetworkConnection originatingConnection;
}
