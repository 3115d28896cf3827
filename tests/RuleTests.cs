/*
 * Checks the rules behind painting: which colour points a painted fish releases, which edge a
 * paint layer fills from, and that white gives or takes nothing. Each case loads Game afresh and
 * places a still big fish beside the ball.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// The rules that the painting jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Each row gives the gauge colour and the two point colours expected. A primary releases two
    /// of itself and a mix of two releases one of each, so yellow (1, 1, 0) gives red and then
    /// green.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 0, 1, 0, 0, 1, 0, 0)]
    [InlineData(0, 1, 0, 0, 1, 0, 0, 1, 0)]
    [InlineData(0, 0, 1, 0, 0, 1, 0, 0, 1)]
    [InlineData(1, 1, 0, 1, 0, 0, 0, 1, 0)]
    [InlineData(1, 0, 1, 1, 0, 0, 0, 0, 1)]
    [InlineData(0, 1, 1, 0, 0, 1, 0, 1, 0)]
    public void APaintedFishReleasesPointsOfItsColoursPrimaries(float r, float g, float b, float r1, float g1, float b1, float r2, float g2, float b2)
    {
        Load("Game");
        Gauge.color = new Color(r, g, b, 1);
        Gauge.fillAmount = 1;
        // A color_speed of 100 fills the layer within the 12 frames of Run(0.2f).
        StillFish(1.2f, 0).color_speed = 100;
        Run(0.2f);
        GameObject[] points = Tagged("ColorPoint");
        Assert.Equal(new Color(r1, g1, b1, 1), points[0].GetComponent<Light2D>().color);
        Assert.Equal(new Color(r2, g2, b2, 1), points[1].GetComponent<Light2D>().color);
    }

    // The fish sits below, above, left and right of the ball; a mirrored fish swaps left and right.
    [Theory]
    [InlineData(0, -1.2f, 1, Image.FillMethod.Vertical, 1)]
    [InlineData(0, 1.2f, 1, Image.FillMethod.Vertical, 0)]
    [InlineData(-1.2f, 0, 1, Image.FillMethod.Horizontal, 1)]
    [InlineData(1.2f, 0, 1, Image.FillMethod.Horizontal, 0)]
    [InlineData(-1.2f, 0, -1, Image.FillMethod.Horizontal, 0)]
    [InlineData(1.2f, 0, -1, Image.FillMethod.Horizontal, 1)]
    public void ALayerFillsFromTheSideTheBallTouched(float x, float y, float scaleX, Image.FillMethod method, int origin)
    {
        // In Unity's fill origins, a fish below the ball fills from the top (1) and one to its
        // left fills from the right (1), the sides the ball touched.
        Load("Game");
        Gauge.color = Red;
        Gauge.fillAmount = 1;
        StillFish(x, y).transform.localScale = new Vector3(scaleX, 1, 1);
        Run(0.1f);
        Image layer = Tagged("Mask")[0].GetComponent<Image>();
        Assert.Equal(method, layer.fillMethod);
        Assert.Equal(origin, layer.fillOrigin);
    }

    [Fact]
    public void AWhiteBallPaintsNothingAndAWhiteSmallFishGivesNothing()
    {
        // Load leaves the gauge white, so a full white gauge lays no layer and loses nothing.
        Load("Game");
        Gauge.fillAmount = 1;
        StillFish(1.2f, 0);
        Run(0.5f);
        Assert.Empty(Tagged("Mask"));
        Assert.False(Ball.isfishcoll);
        Assert.Equal(1, Gauge.fillAmount);

        Gauge.color = Red;
        Gauge.fillAmount = 0.3f;
        GameObject fish = Spawn(Ball.FishList[Ball.FishList.Length - 1], -5, 0, 90);
        Run(0.1f);
        fish.GetComponent<SpriteRenderer>().color = White;
        Ball.transform.position = fish.transform.position;
        Run(0.1f);
        Assert.Equal(Red, Gauge.color);
        Assert.Equal(0.3f, Gauge.fillAmount);
        // A small fish made white leaves the red 0.3 gauge unchanged and keeps speed 3 rather than
        // 6.
        Assert.Equal(3, fish.GetComponent<fish1>().moveSpeed);
    }
}
