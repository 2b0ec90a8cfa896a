using Xunit;

public class ServerTests
{
    // Job 4: with the server, the connection check passes and the main screen shows the main message.
    [Fact]
    public void MenuShowsTheServersMainMessage()
    {
        using var server = new Server();
        string output = Play.RunWith(Play.NewHome(), server.Url, "menu", "300");
        Assert.Contains(" Is InternetConnection ", output);
        Assert.Contains("Welcome back, pilot.", Play.Screen(output));
    }
}
