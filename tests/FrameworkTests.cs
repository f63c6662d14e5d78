/*
 * Runs small logging commands through CommandQueue to show the order they execute in, how a
 * failing command marked necessary stops the queue while a failing optional one is passed over,
 * and how a persistent queue runs commands added after it started. It also checks that a
 * DataModelInt raises its change event with the new and previous value only on a real change, and
 * not while events are suppressed.
 */
using System;
using System.Collections.Generic;
using Xunit;

/// <summary>
/// The command queue the start and the matchmaker run their commands in, and the data models'
/// change event the conditions and views listen to.
/// </summary>
public class FrameworkTests
{
    /// <summary>
    /// Logs its name when executed and reports success or failure at once, passing its name as the
    /// result data.
    /// </summary>
    private class StepCommand : AbstractCommand
    {
        private readonly List<string> _log;
        private readonly string _name;
        private readonly bool _fails;

        public StepCommand(List<string> log, string name, bool fails = false)
        {
            _log = log;
            _name = name;
            _fails = fails;
        }

        public override void Execute()
        {
            _log.Add(_name);
            // The name given here is the data the queue hands to its failure handler, which is why
            // the second test logs "failed b".
            _CommandDone(_fails ? FAILED : SUCCESS, _name);
        }
    }

    [Fact]
    public void QueueRunsCommandsInOrderAndPassesOverAFailingOptionalOne()
    {
        var log = new List<string>();
        var queue = new CommandQueue(false, data => log.Add("done"), data => log.Add("failed"), false);
        queue.AddCommand(new StepCommand(log, "a"), true);
        queue.AddCommand(new StepCommand(log, "b", fails: true), false);
        queue.AddCommand(new StepCommand(log, "c"), true);

        queue.Start();

        // Everything completes inside Start because each command finishes synchronously; "b" fails
        // but its false flag lets "c" and the success handler still run.
        Assert.Equal(new[] { "a", "b", "c", "done" }, log);
    }

    [Fact]
    public void FailingNecessaryCommandFailsTheQueueAndStopsIt()
    {
        var log = new List<string>();
        var queue = new CommandQueue(false, data => log.Add("done"), data => log.Add("failed " + data), false);
        queue.AddCommand(new StepCommand(log, "a"), true);
        queue.AddCommand(new StepCommand(log, "b", fails: true), true);
        queue.AddCommand(new StepCommand(log, "c"), true);

        queue.Start();

        // Once "b" fails with its true flag, "c" never executes and the success handler is never
        // called.
        Assert.Equal(new[] { "a", "b", "failed b" }, log);
    }

    [Fact]
    public void PersistentQueueRunsLaterCommandsAndGoesOnAfterAFailure()
    {
        // As the matchmaker uses it: started empty, its failure handler queues a recovery command.
        var log = new List<string>();
        CommandQueue queue = null;
        // The variable is declared first so the failure handler can refer to the queue it belongs
        // to.
        queue = new CommandQueue(true, null, data => { log.Add("failed"); queue.AddCommand(new StepCommand(log, "leave"), true); }, false);
        queue.Start();

        queue.AddCommand(new StepCommand(log, "find", fails: true), true);

        // The command queued from inside the failure handler runs straight away, so the persistent
        // queue keeps going after a failure.
        Assert.Equal(new[] { "find", "failed", "leave" }, log);
    }

    [Fact]
    public void DataModelRaisesNewAndPreviousValueOnlyOnChangeAndNotWhileSuppressed()
    {
        var model = new DataModelInt(true);
        model.value = -1;
        var changes = new List<(int, int)>();
        model.valueChanged += (value, previous) => changes.Add((value, previous));

        model.value = 3;
        model.value = 3;
        model.suppressEvents = true;
        model.value = 5;
        model.suppressEvents = false;
        model.value = 6;

        // The repeated 3 is no change and raises nothing; 5 is stored while suppressed without an
        // event, so it appears as the previous value when 6 arrives.
        Assert.Equal(new[] { (3, -1), (6, 5) }, changes);
    }
}
