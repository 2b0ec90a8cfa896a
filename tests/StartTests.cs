using System.Linq;
using Xunit;

public class StartTests
{
    // Job 1: after half a second the splash fades in to half alpha, holds, fades out, then loads build index 1.
    [Fact]
    public void SplashFadesThenLoadsTheDownloader()
    {
        string output = Play.Run(Play.NewHome(), "splash", "200", "30:screen", "60:screen", "100:screen", "150:screen");
        Assert.Equal(new[] { "0", "0.25", "0.5", "0.14" }, new[] { 30, 60, 100, 150 }.Select(f => Play.Lines(Play.Screen(output, f), "guitexture Splash: alpha ")[0][25..]));
        Assert.Matches(@"\[frame 1[6-9]\d\] scene loaded: downloader", output);
    }
}
