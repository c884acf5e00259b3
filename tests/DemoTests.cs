/*
 * Runs the example's demo scenes and checks the transform lines printed on the screens after each
 * wait.
 */
using Xunit;

public class DemoTests
{
    [Fact]
    public void BasicsMovesBothCubesRelativeAndBack()
    {
        // Two one-second waits: the cubes first stand 4 apart at height 2, then on the x axis 2
        // either side of the origin.
        var output = Example.Run("basics", "wait 1; wait 1");
        Assert.Contains("cubeA: position (-4.00, 2.00, 0.00)", Example.Screen(output, 1));
        Assert.Contains("cubeB: position (0.00, 2.00, 0.00)", Example.Screen(output, 1));
        Assert.Contains("cubeA: position (-2.00, 0.00, 0.00)", Example.Screen(output, 2));
        Assert.Contains("cubeB: position (2.00, 0.00, 0.00)", Example.Screen(output, 2));
    }

    [Fact]
    public void SequencesPlaysForwardThenBackwardFourTimes()
    {
        // The waits end at 1, 2, 4, 6 and 9 seconds; screens 3 and 5 find the cube back at the
        // origin unrotated.
        var output = Example.Run("sequences", "wait 1; wait 1; wait 2; wait 2; wait 3");
        Assert.Contains("position (3.00, 2.00, 0.00) rotation (0.00, 135.00, 0.00) scale (1.00, 1.00, 1.00)", Example.Screen(output, 1));
        Assert.Contains("position (4.00, 2.00, 0.00) rotation (0.00, 135.00, 0.00) scale (1.00, 0.20, 1.00)", Example.Screen(output, 2));
        Assert.Contains("position (0.00, 0.00, 0.00) rotation (0.00, 0.00, 0.00) scale (1.00, 1.00, 1.00)", Example.Screen(output, 3));
        Assert.Contains("position (4.00, 2.00, 0.00)", Example.Screen(output, 4));
        Assert.Contains("position (0.00, 0.00, 0.00) rotation (0.00, 0.00, 0.00)", Example.Screen(output, 5));
    }
}
