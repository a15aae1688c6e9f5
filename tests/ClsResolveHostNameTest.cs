/*
 * Tests ResolveHostName on localhost and on an empty and an unresolvable name, each with a 5000 ms
 * limit.
 */
using ASM970.Lib.ResolveHost;
using Xunit;

public class ClsResolveHostNameTest
{
    [Fact]
    public void LocalhostResolvesToLoopback()
    {
        string resolvedIP = "";
        Assert.True(new ClsResolveHostName().ResolveHostName("localhost", 5000, ref resolvedIP));
        Assert.Equal("127.0.0.1", resolvedIP);
    }

    [Theory]
    [InlineData("")]
    [InlineData("no-such-host.invalid")]
    public void UnresolvedNameGivesFalseAndLeavesResolvedIP(string host)
    {
        // The non-empty start value shows that a failed lookup leaves the ref argument untouched.
        string resolvedIP = "unchanged";
        Assert.False(new ClsResolveHostName().ResolveHostName(host, 5000, ref resolvedIP));
        Assert.Equal("unchanged", resolvedIP);
    }
}
