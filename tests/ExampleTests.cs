/*
 * Plays the sample program to its end and checks its log for the trap hit, the win and the final
 * totals.
 */
using Xunit;

public class ExampleTests : GameTest
{
    [Fact]
    public void ExamplePlaysTheLevelToTheWinPanel()
    {
        Program.Main();
        Assert.Contains("Collider with Trap", Log);
        Assert.Contains("Analytics: event Win Map:Level 01 Star:1", Log);
        Assert.Matches("Lives: 2, gold: [2-5], stars: 1", Log);
    }
}
