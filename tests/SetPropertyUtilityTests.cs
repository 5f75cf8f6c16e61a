/*
 * Pins down SetPropertyUtility's setters: each writes the new value through the ref argument and
 * returns true only when it differs from the current one. Colors compare by channel, so a change
 * in alpha alone counts as a change.
 */
using UiParticles;
using UnityEngine;
using Xunit;

public class SetPropertyUtilityTests
{
    [Fact]
    public void SetColorAssignsAndAnswersTrueOnlyOnAChange()
    {
        Color current = new Color(1f, 0.5f, 0f, 1f);

        Assert.False(SetPropertyUtility.SetColor(ref current, new Color(1f, 0.5f, 0f, 1f)));
        Assert.True(SetPropertyUtility.SetColor(ref current, new Color(1f, 0.5f, 0f, 0.5f)));
        Assert.Equal(0.5f, current.a);
    }

    [Fact]
    public void SetStructAssignsAndAnswersTrueOnlyOnAChange()
    {
        int current = 3;

        Assert.False(SetPropertyUtility.SetStruct(ref current, 3));
        Assert.True(SetPropertyUtility.SetStruct(ref current, 4));
        Assert.Equal(4, current);
    }

    [Fact]
    public void SetClassTakesTwoNullsAsEqualAndAssignsAnyChange()
    {
        string current = null;

        // For references two nulls count as equal, while moving from a value back to null counts
        // as a change.
        Assert.False(SetPropertyUtility.SetClass(ref current, null));
        Assert.True(SetPropertyUtility.SetClass(ref current, "a"));
        Assert.False(SetPropertyUtility.SetClass(ref current, "a"));
        Assert.True(SetPropertyUtility.SetClass(ref current, null));
        Assert.Null(current);
    }
}
