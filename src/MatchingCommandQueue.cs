/*
 * Command queue for matchmaking that forwards per-frame Update calls to the running command, which
 * is how AbstractSteamMatchingCommand timeouts get checked. It can also drop every command queued
 * after the current one.
 */
using UnityEngine;

public class MatchingCommandQueue : CommandQueue, IUpdatable
{
    public MatchingCommandQueue(System.Action<object> errorCallbackIn) : base(true, null, errorCallbackIn, false)
    {
    }

    public void Update()
    {
        if (_executing)
        {
            CommandObject currentCommandObject = _queue[_currentCommandIndex];
            ICommand currentCommand = currentCommandObject.command;

            if (currentCommand is IUpdatable)
            {
                ((IUpdatable)currentCommand).Update();
            }
        }
    }

    public void ClearFutureCommands()
    {
        if (_executing)
        {
            CommandObject currentCommandObject = _queue[_currentCommandIndex];
            ICommand currentCommand = currentCommandObject.command;
            // The current command keeps running, but its original callbacks are replaced by the
            // queue's own handlers. A failure routes to _HandleCommandFailed only when the command
            // is marked necessary; otherwise it counts as success.
            currentCommand.ClearCallbacks();
            currentCommand.resultCallback += _HandleCommandSuccess;

            if (currentCommandObject.necessary)
            {
                currentCommand.errorCallback += _HandleCommandFailed;
            }
            else
            {
                currentCommand.errorCallback += _HandleCommandSuccess;
            }
        }

        if (_currentCommandIndex < _queue.Count - 1)
        {
            // With five queued commands and index 1 current, startIndex is 2, so the three
            // commands at 2 to 4 are cleaned up and then removed.
            int startIndex = _currentCommandIndex + 1;
            int commandsLeft = _queue.Count - startIndex;

            for (int i = 0; i < commandsLeft; i++)
            {
                ICommand command = _queue[startIndex + i].command;
                command.Cleanup();
            }

            _queue.RemoveRange(startIndex, commandsLeft);
        }
    }
}
