/*
 * Checks that the bag picker hands out every name exactly once per bag, returns null once the pick
 * limit is reached, and that a clone of a freshly built picker draws the same first bag in the
 * same order.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The brick bag that brick spawning draws from.
/// </summary>
public class BrickPickerTests
{
    [Fact]
    public void RandomBagHandsOutEachNameOncePerBagAndStopsAtTheLimit()
    {
        var names = new[] { "I", "L", "O", "T" };
        var picker = new RandomBagBrickNamePicker(names, 7, 10);
        var firstBag = Enumerable.Range(0, 4).Select(_ => picker.ChooseBrick()).ToList();
        var secondBag = Enumerable.Range(0, 4).Select(_ => picker.ChooseBrick()).ToList();
        // Sorting each drawn bag and comparing it with the already sorted names proves every name
        // came once, whatever order the shuffle gave.
        Assert.Equal(names, firstBag.OrderBy(n => n));
        Assert.Equal(names, secondBag.OrderBy(n => n));
        Assert.NotNull(picker.ChooseBrick());
        Assert.NotNull(picker.ChooseBrick());
        // Four plus four plus two picks reach the 10 passed to the constructor, so the eleventh
        // pick returns null.
        Assert.Null(picker.ChooseBrick());

        var clone = new RandomBagBrickNamePicker(names, 7, 10).Clone();
        // Comparing as sequences, not sets, shows the clone repeats the exact draw order.
        Assert.Equal(firstBag, Enumerable.Range(0, 4).Select(_ => clone.ChooseBrick()));
    }
}
