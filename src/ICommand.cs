/*
 * Command run by Execute, raising object-carrying result or error events; ClearCallbacks detaches
 * listeners.
 */
using System;


public interface ICommand : ICleanup 
{
	event Action<object> resultCallback;
	event Action<object> errorCallback;

	void Execute();
	void ClearCallbacks();
}
