/*
 * Tests the SearchTypeCheck masks and reset: each flag alone gives a distinct single bit that is
 * the same for all five model properties, all flags together give the OR of those bits, and
 * ResetType clears and notifies in declaration order.
 */
using System;
using System.Collections.Generic;
using ASM970.Lib.Common;
using Xunit;

public class SearchTypeCheckTest
{
    /// <summary>
    /// One setter per type, in declaration order.
    /// </summary>
    static readonly Action<SearchTypeCheck>[] CheckEach =
    {
        s => s.MAN = true, s => s.EMR = true, s => s.CAM = true, s => s.VMD = true, s => s.EVL = true,
        s => s.SCH = true, s => s.TRM = true, s => s.CMD = true, s => s.LOS = true,
    };

    static int[] Masks(SearchTypeCheck s)
    {
        return new[] { s.getSearchType_RT416, s.getSearchType_HD600, s.getSearchType_HD300, s.getSearchType_ASR500, s.getSearchType_ND };
    }

    [Fact]
    public void NoneCheckedGivesZeroForEveryModel()
    {
        Assert.All(Masks(new SearchTypeCheck()), mask => Assert.Equal(0, mask));
    }

    [Fact]
    public void EachCheckedTypeGivesItsOwnBit()
    {
        int all = 0;
        SearchTypeCheck every = new SearchTypeCheck();
        foreach (Action<SearchTypeCheck> check in CheckEach)
        {
            SearchTypeCheck one = new SearchTypeCheck();
            check(one);
            check(every);
            int bit = one.getSearchType_HD600;
            // bit & (bit - 1) is zero only for a power of two: 8 & 7 = 0, but 10 & 9 = 8.
            Assert.True(bit != 0 && (bit & (bit - 1)) == 0, "one bit");
            // No overlap with the bits seen so far proves the nine bits are distinct.
            Assert.Equal(0, all & bit);
            Assert.All(Masks(one), mask => Assert.Equal(bit, mask));
            all |= bit;
        }
        Assert.All(Masks(every), mask => Assert.Equal(all, mask));
    }

    [Fact]
    public void ResetTypeClearsEveryTypeAndNotifies()
    {
        SearchTypeCheck s = new SearchTypeCheck();
        foreach (Action<SearchTypeCheck> check in CheckEach) check(s);
        List<string> changed = new List<string>();
        // Subscribing after the flags are set records only the notifications from ResetType.
        s.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

        s.ResetType();

        Assert.Equal(new[] { "MAN", "EMR", "CAM", "VMD", "EVL", "SCH", "TRM", "CMD", "LOS" }, changed);
        Assert.False(s.MAN || s.EMR || s.CAM || s.VMD || s.EVL || s.SCH || s.TRM || s.CMD || s.LOS);
        Assert.All(Masks(s), mask => Assert.Equal(0, mask));
    }
}
