using UnityEngine;
using System;

/// <summary>
/// Relays state-enter names from StateEventBehaviour to subscribers.
/// </summary>
public class StateEventHandler : MonoBehaviour
{
	public event Action<string> stateEnter;

	public void EnterState(string state)
	{
		if(stateEnter != null)
		{
			stateEnter (state);
		}
	}
}
