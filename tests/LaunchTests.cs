/*
 * Checks that the Loading scene, a tenth of a second after opening, stores the first-run flag and
 * opens Desert.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void LoadingSetsTheFirstRunFlagAndOpensDesert()
    {
        Open("Loading");
        Play("wait 0.1");

        Assert.Equal("Desert", SceneManager.GetActiveScene().name);
        Assert.Equal("True", PlayerPrefs.GetString(LoadingScene.FIRST_RUN));
    }
}
