using Xunit;

public class StartTests
{
    // Job 1: the splash fades in and out (about three seconds in all), then loads build index 1.
    [Fact]
    public void SplashFadesThenLoadsTheDownloader()
    {
        string output = Play.Run(Play.NewHome(), "splash", "200");
        Assert.Matches(@"\[frame 1[6-9]\d\] scene loaded: downloader", output);
    }
}
