using System;
using System.Collections.Generic;

/// <summary>
/// Runs its commands one after another in the order they were added. A failing necessary command
/// fails the queue (errorCallback, and the rest do not run); a failing optional one is passed over.
/// resultCallback is raised when all are done. A persistent queue never completes: it waits for
/// commands added after the last one finished and goes on after a failure.
/// </summary>
public class CommandQueue
{
	protected class CommandObject
	{
		public ICommand command;
		public bool necessary;
	}

	public event Action<object> resultCallback;
	public event Action<object> errorCallback;

	protected List<CommandObject> _queue = new List<CommandObject>();
	protected int _currentCommandIndex = -1;
	protected bool _executing;

	private bool _persistent;
	private bool _cleanupCommands;
	private bool _started;

	/// <param name="persistent">Keep running: wait for later commands, go on after a failure.</param>
	/// <param name="cleanupCommands">Clean up each command once it has finished.</param>
	public CommandQueue(bool persistent, Action<object> result, Action<object> error, bool cleanupCommands)
	{
		_persistent = persistent;
		_cleanupCommands = cleanupCommands;
		if (result != null)
		{
			resultCallback += result;
		}
		if (error != null)
		{
			errorCallback += error;
		}
	}

	public void AddCommand(ICommand command, bool necessary)
	{
		_queue.Add(new CommandObject { command = command, necessary = necessary });
		if (_started && !_executing)
		{
			_ExecuteNext();
		}
	}

	public void Start()
	{
		if (_started)
		{
			return;
		}
		_started = true;
		_ExecuteNext();
	}

	/// <summary>
	/// Stops the queue; stopping it before its commands are done fails it.
	/// </summary>
	public void Stop()
	{
		bool unfinished = _executing || _currentCommandIndex < _queue.Count - 1;
		if (_executing)
		{
			ICommand command = _queue[_currentCommandIndex].command;
			command.ClearCallbacks();
			command.Cleanup();
			_executing = false;
		}
		bool wasStarted = _started;
		_started = false;
		if (wasStarted && unfinished && errorCallback != null)
		{
			errorCallback(null);
		}
	}

	protected void _HandleCommandSuccess(object data)
	{
		_FinishCurrent();
		_ExecuteNext();
	}

	protected void _HandleCommandFailed(object data)
	{
		// The failed command stays current while the listeners run, so they may drop what follows.
		if (errorCallback != null)
		{
			errorCallback(data);
		}
		_FinishCurrent();
		if (_persistent)
		{
			_ExecuteNext();
		}
		else
		{
			_started = false;
		}
	}

	/// <summary>
	/// Stops listening to the finished command, so a late report of it cannot move the queue on.
	/// </summary>
	private void _FinishCurrent()
	{
		_executing = false;
		ICommand command = _queue[_currentCommandIndex].command;
		command.resultCallback -= _HandleCommandSuccess;
		command.errorCallback -= _HandleCommandSuccess;
		command.errorCallback -= _HandleCommandFailed;
		if (_cleanupCommands)
		{
			command.Cleanup();
		}
	}

	private void _ExecuteNext()
	{
		if (!_started || _executing)
		{
			return;
		}
		if (_currentCommandIndex + 1 >= _queue.Count)
		{
			// A persistent queue never completes: it waits for the next command.
			if (!_persistent)
			{
				_started = false;
				if (resultCallback != null)
				{
					resultCallback(null);
				}
			}
			return;
		}

		_currentCommandIndex++;
		_executing = true;
		CommandObject commandObject = _queue[_currentCommandIndex];
		commandObject.command.resultCallback += _HandleCommandSuccess;
		if (commandObject.necessary)
		{
			commandObject.command.errorCallback += _HandleCommandFailed;
		}
		else
		{
			commandObject.command.errorCallback += _HandleCommandSuccess;
		}
		commandObject.command.Execute();
	}
}
