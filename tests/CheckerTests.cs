/*
 * Checks that checkFreeDiskSpace rejects an empty path, fails for a path with no disk and passes
 * for the root.
 */
using CommonLib;
using Xunit;

public class CheckerTests
{
    [Fact]
    public void CheckFreeDiskSpace()
    {
        Assert.Throws<InputArgumentException>(() => Checker.checkFreeDiskSpace("", 1));
        Assert.Throws<FreeDiskSpaceException>(() => Checker.checkFreeDiskSpace("/no/such/disk", 1));
        Checker.checkFreeDiskSpace("/", 1);
    }
}
