/*
 * Drives a sequence of effects through an EffectRunner on the stub engine clock, and checks that a
 * compare condition fires its success event once, at the value its comparison type first accepts.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Effects run through the EffectRunner, and the conditions game rules are written with.
/// </summary>
public class EffectTests
{
    [Fact]
    public void SequenceRunsItsEffectsInOrderAndCompletesAfterTheLast()
    {
        var log = new List<string>();
        var sequence = new SequenceEffect(new AbstractEffect[] {
            new DelegateEffect(() => log.Add("first")),
            new DelayEffect(0.5f),
            new DelegateEffect(() => log.Add("second")),
        });
        sequence.complete += effect => log.Add("completed");
        var runner = new EffectRunner();
        runner.AddEffect(sequence);
        runner.AddEffect(new DelegateEffect(() => log.Add("next")));

        // Adding the sequence starts it at once: the first delegate runs synchronously, the delay
        // then holds the sequence, and the later effect waits behind it in the runner.
        Assert.Equal(new[] { "first" }, log);
        Assert.True(runner.busy);

        Stubs.Engine.Tick(0.3f);
        runner.Update();
        // After 0.3 s the 0.5 s delay has not elapsed, so nothing further has run.
        Assert.Equal(new[] { "first" }, log);

        Stubs.Engine.Tick(0.3f);
        runner.Update();
        // At 0.6 s the delay is over, and one Update runs the second delegate, the sequence's
        // complete event and the queued effect, in that order.
        Assert.Equal(new[] { "first", "second", "completed", "next" }, log);
        Assert.False(runner.busy);
    }

    [Theory]
    [InlineData(ComparisonType.GREATER_THAN_OR_EQUAL, 3)]
    [InlineData(ComparisonType.GREATER_THAN, 4)]
    public void CompareConditionSucceedsOnceAtTheBoundaryItsTypeNames(ComparisonType comparison, int firstMet)
    {
        var model = new DataModelInt();
        var condition = new CompareConditionInt(model, 3, comparison);
        var metAt = new List<int>();
        condition.success += c => metAt.Add(model.value);

        for (int value = 1; value <= 4; value++)
        {
            model.value = value;
        }

        // Values 1 to 4 cross the bound 3: the inclusive comparison is first met at 3, the strict
        // one at 4, and a single entry shows later values that still meet it raise nothing.
        Assert.Equal(new[] { firstMet }, metAt);
    }
}
