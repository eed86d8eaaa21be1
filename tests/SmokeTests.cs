using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SmokeTests : GameTest
{
    [Fact]
    public void Home_Loads()
    {
        LoadHome(1f);
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
    }
}
