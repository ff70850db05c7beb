using UnityEngine;
using Xunit;

public class SmokeTest
{
    public SmokeTest() { World.Fresh(); }

    [Fact]
    public void Loading_goes_on_to_menu()
    {
        World.Load("loading");
        World.Do("wait 16");
        Assert.Equal("menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Null(EngineLoop.LastError);
    }
}
