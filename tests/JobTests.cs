using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// One test a job of shared/JOBS.md, each driven through the scenes that example/ builds.
/// </summary>
public class JobTests
{
    [Fact]
    public void AKeyOrAClickOnTheTitleLoadsTheGameOneSecondLater()
    {
        Load("Title");
        Input.SetAxis("Horizontal", 1);
        Run(0.9f);
        Assert.Equal("Title", Scene);
        Assert.True(LevelLoader.instance.anim.GetBool("Start"));
        Run(0.2f);
        Assert.Equal("Game", Scene);

        Load("Title");
        Input.mouseHeld = true;
        Run(0.1f);
        Input.mouseHeld = false;
        Run(0.8f);
        Assert.Equal("Title", Scene);
        Run(0.2f);
        Assert.Equal("Game", Scene);
    }
}
