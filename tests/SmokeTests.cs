using Xunit;

public class SmokeTests
{
    [Fact]
    public void HomeShowsOnLaunch()
    {
        using var game = new TestGame();
        var screen = game.Do("show");
        Assert.Contains("[HomeScence]", screen);
    }
}
