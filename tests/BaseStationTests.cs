using UnityEngine;
using Xunit;

public class BaseStationTests
{
    // Job 27: the base station spins speed degrees a second about its up axis.
    [Fact]
    public void BaseStationSpinsAtItsSpeed()
    {
        BigTatrotate spinner = null;
        Engine.RegisterScene("spin", () =>
        {
            spinner = new GameObject("BigTat").AddComponent<BigTatrotate>();
            spinner.speed = 30;
        });
        Engine.LoadScene("spin");
        for (int i = 0; i < 60; i++) Engine.RunFrame();
        Assert.Equal(30, spinner.transform.eulerAngles.y, 1);
    }
}
