/*
 * Drives the example game through its Title and Game scenes, one fact per behaviour. Each fact
 * sets input, places or spawns objects, runs whole 1/60 s frames through Play.Run and asserts on
 * scene state. Each fact begins with Load, which reseeds the random generator with 7 and zeroes
 * both axes and the mouse, so spawns and timings repeat between runs. Objects are found by tag, so
 * several facts first give a prefab or child a tag (Trail, Mask, ColorPoint, WhalePoint, Voice,
 * EndPoint) so they can count its copies. The facts share one static world and run one at a time,
 * as Play's assembly attribute sets.
 */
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
        // Run(0.9f) is 54 frames and the later Run(0.2f) is 12 more. So the scene must still be
        // Title at 0.9 s and Game by 1.1 s, which pins the load delay at one second, give or take
        // a tenth.
        Run(0.9f);
        Assert.Equal("Title", Scene);
        // During the wait the loader's Animator already has its Start parameter set.
        Assert.True(LevelLoader.instance.anim.GetBool("Start"));
        Run(0.2f);
        Assert.Equal("Game", Scene);

        // Load again resets the mouse and axes, so the second half sees only the click.
        Load("Title");
        Input.mouseHeld = true;
        Run(0.1f);
        Input.mouseHeld = false;
        // The click lasts 0.1 s and 0.8 s more still leaves Title, while Game arrives by 1.1 s
        // after the press, so the second counts from the press, not the release.
        Run(0.8f);
        Assert.Equal("Title", Scene);
        Run(0.2f);
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void TheKeysMoveTheBallInsideTheBoundsAndThreeFishArrive()
    {
        Load("Game");
        // Tagging the ball's point prefab lets Tagged("Trail") count the trail points it leaves.
        Ball.point.tag = "Trail";
        Input.SetAxis("Horizontal", 1);
        Run(0.6f);
        // After 36 frames of moving right, the ball should sit at x = 3 to two places and face
        // right (scale x 1). It should also have left three trail points, while only one fish has
        // arrived so far.
        Assert.Equal(3, Ball.transform.position.x, 2);
        Assert.Equal(1, Ball.transform.localScale.x);
        Assert.Equal(3, Tagged("Trail").Length);
        Assert.Single(Tagged("Fish"));

        Input.SetAxis("Horizontal", -1);
        Input.SetAxis("Vertical", -1);
        // Three seconds down and left is long enough to reach the corner, so -8.6 and -4.6 are the
        // bounds the ball is held at. Scale x -1 shows it flipped to face left, and by then three
        // fish are in the scene.
        Run(3);
        Assert.Equal(-8.6f, Ball.transform.position.x, 3);
        Assert.Equal(-4.6f, Ball.transform.position.y, 3);
        Assert.Equal(-1, Ball.transform.localScale.x);
        Assert.Equal(3, Tagged("Fish").Length);
    }

    [Fact]
    public void TheTouchStickSetsTheBallsVelocityUntilReleased()
    {
        Load("Game");
        // The press point becomes the stick's origin, which FirstPos should hold.
        Input.mousePosition = new Vector3(500, 300, 0);
        Input.mouseHeld = true;
        Run(0.1f);
        Assert.Equal(new Vector3(500, 300, 0), InstanMoveBtn.instance.FirstPos.position);

        Input.mousePosition = new Vector3(800, 300, 0);
        Run(0.1f);
        // A 300 px drag to the right gives velocity x 100, while the later (-30, -40) px drag, 50
        // px long, gives exactly that velocity. So the expected values fit an offset used as
        // velocity and held to a length of 100.
        Assert.Equal(100, Ball.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Equal(0, Ball.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.Equal(1, Ball.transform.localScale.x);

        Input.mousePosition = new Vector3(470, 260, 0);
        Run(0.1f);
        Assert.Equal(-30, Ball.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Equal(-40, Ball.GetComponent<Rigidbody2D>().velocity.y, 3);
        // A leftward offset flips the ball to scale x -1.
        Assert.Equal(-1, Ball.transform.localScale.x);

        Input.mouseHeld = false;
        Run(0.1f);
        // Releasing the mouse should drop the stick origin.
        Assert.True(InstanMoveBtn.instance.FirstPos == null);
    }

    [Fact]
    public void AStoneFillsTheBallGaugeWithItsColourWhileTouched()
    {
        Load("Game");
        // At (-4, -3.5) the ball touches the red stone. One second of contact gives fill 0.5, an
        // expected rate of 0.5 per second, and the ball's sound plays while its light takes the
        // stone's colour.
        Ball.transform.position = new Vector3(-4, -3.5f, 0);
        Run(1);
        Assert.Equal(Red, Gauge.color);
        Assert.Equal(0.5f, Gauge.fillAmount, 3);
        Assert.True(Ball.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(Red, Ball.ball_light.GetComponent<Light2D>().color);

        // Moving to (-4, 0) breaks contact, and half a second later the fill has not moved.
        Ball.transform.position = new Vector3(-4, 0, 0);
        Run(0.5f);
        Assert.Equal(0.5f, Gauge.fillAmount, 3);

        Ball.transform.position = new Vector3(-4, -3.5f, 0);
        // Another 0.2 s of contact adds 0.1 at the same rate, giving 0.6.
        Run(0.2f);
        Assert.Equal(0.6f, Gauge.fillAmount, 3);

        // A 0.1 s stop away from both stones ends the red contact before the green stone at (0,
        // -3.5) is touched.
        Ball.transform.position = new Vector3(-2, 0, 0);
        Run(0.1f);
        Ball.transform.position = new Vector3(0, -3.5f, 0);
        Run(0.2f);
        Assert.Equal(Green, Gauge.color);
        // Touching another colour restarts the fill from zero in that colour: 0.2 s at 0.5 per
        // second gives 0.1.
        Assert.Equal(0.1f, Gauge.fillAmount, 3);

        // A touch again within 0.1 s keeps one fill loop.
        Run(0.05f);
        Ball.transform.position = new Vector3(0, 0, 0);
        // Run(0.02f) rounds to a single frame (0.02 × 60 = 1.2), so contact breaks for one frame
        // only.
        Run(0.02f);
        Ball.transform.position = new Vector3(0, -3.5f, 0);
        Run(0.5f);
        Assert.Equal(0.4f, Gauge.fillAmount, 3);
    }

    [Fact]
    public void ASmallFishRefillsTheBallGaugeWithItsColourAndFlees()
    {
        Load("Game");
        // The last FishList entry is the small fish. Rotated 90 degrees, it should swim straight
        // up at speed 3, with its sprite and light sharing one colour other than white.
        GameObject fish = Spawn(Ball.FishList[Ball.FishList.Length - 1], 5, 0, 90);
        Run(0.5f);
        Assert.Equal(0, fish.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Equal(3, fish.GetComponent<Rigidbody2D>().velocity.y, 3);
        Color colour = fish.GetComponent<SpriteRenderer>().color;
        Assert.NotEqual(White, colour);
        Assert.Equal(colour, fish.GetComponent<fish1>().Light.GetComponent<Light2D>().color);

        Ball.transform.position = fish.transform.position;
        Run(0.1f);
        // Touching it fills the gauge at once to 1 in its colour, turns the fish white and doubles
        // its speed from 3 to 6.
        Assert.Equal(1, Gauge.fillAmount);
        Assert.Equal(colour, Gauge.color);
        Assert.Equal(White, fish.GetComponent<SpriteRenderer>().color);
        Assert.Equal(6, fish.GetComponent<fish1>().moveSpeed);
        Assert.True(Ball.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void PaintingDrainsTheBallGaugeUntilItTurnsWhite()
    {
        Load("Game");
        Gauge.color = Red;
        Gauge.fillAmount = 0.1f;
        // The fish at (1.2, 0) is touched by the ball at the origin, as the later moves between
        // (-3, 0) and (0, 0) rely on.
        StillFish(1.2f, 0);
        Run(1);
        Image layer = Tagged("Mask")[0].GetComponent<Image>();
        Assert.Equal(Red, layer.color);
        // A gauge of 0.1 becomes a layer of 0.2 to 0.31, so a layer grows about 2.5 times what the
        // gauge loses. An empty gauge turns white and clears the contact flag.
        Assert.InRange(layer.fillAmount, 0.2f, 0.31f);
        Assert.Equal(0, Gauge.fillAmount);
        Assert.Equal(White, Gauge.color);
        Assert.False(Ball.isfishcoll);

        float painted = layer.fillAmount;
        Run(0.5f);
        // With the gauge white, painting stops and the layer keeps its size.
        Assert.Equal(painted, layer.fillAmount);

        // A touch again within 0.1 s lays a new layer and the earlier one stops.
        Gauge.color = Red;
        Gauge.fillAmount = 1;
        Ball.transform.position = new Vector3(-3, 0, 0);
        // Each Run(0.02f) is one frame, so these moves make two one-frame breaks in contact.
        Run(0.02f);
        Ball.transform.position = new Vector3(0, 0, 0);
        Run(0.02f);
        Ball.transform.position = new Vector3(-3, 0, 0);
        Run(0.02f);
        Ball.transform.position = new Vector3(0, 0, 0);
        Run(0.5f);
        GameObject[] layers = Tagged("Mask");
        Assert.Equal(3, layers.Length);
        // The first layer is left from the earlier half. The second stopped at 0.05 and the third
        // reached 0.25, together 0.3 painted for the 0.12 the gauge lost, the same ratio of about
        // 2.5.
        Assert.Equal(0.05f, layers[1].GetComponent<Image>().fillAmount, 3);
        Assert.Equal(0.25f, layers[2].GetComponent<Image>().fillAmount, 3);
        Assert.Equal(0.88f, Gauge.fillAmount, 3);
    }

    [Fact]
    public void AFullLayerLightsTheFishReleasesTwoPointsAndCountsOnce()
    {
        Load("Game");
        Gauge.color = Red;
        Gauge.fillAmount = 1;
        BigFish fish = StillFish(1.2f, 0);
        Run(2.5f);
        GameObject layer = Tagged("Mask")[0];
        // Within 2.5 s the layer is full. That lights it in its colour and sets the fish fleeing,
        // with its sound, the Fast animation, speed 5 and a trigger collider.
        Assert.Equal(1, layer.GetComponent<Image>().fillAmount);
        Assert.True(layer.GetComponent<Light2D>().enabled);
        Assert.Equal(Red, layer.GetComponent<Light2D>().color);
        Assert.True(fish.GetComponent<AudioSource>().isPlaying);
        Assert.True(fish.GetComponent<Animator>().GetBool("Fast"));
        Assert.Equal(5, fish.moveSpeed);
        Assert.True(fish.GetComponent<PolygonCollider2D>().isTrigger);
        // A full layer releases two colour points and counts one painted fish.
        Assert.Equal(2, Tagged("ColorPoint").Length);
        Assert.Equal(1, Ball.ColorFish_Amount);

        Run(1);
        // Another second keeps the count at 1, so a full layer is counted once.
        Assert.Equal(1, Ball.ColorFish_Amount);
        int fishCount = Tagged("Fish").Length;
        // Past x = 14 the fish is destroyed, and a destroyed component compares equal to null
        // through Unity's overloaded == operator, which the check below relies on. The tagged Fish
        // count stays the same.
        fish.transform.position = new Vector3(14, 0, 0);
        Run(0.1f);
        Assert.True(fish == null);
        Assert.Equal(fishCount, Tagged("Fish").Length);
    }

    [Fact]
    public void ColourPointsFillTheGaugeOfTheirColourAndAFullOneLights()
    {
        Load("Game");
        // The colour point prefab comes from the first big fish. Each copy is spawned at the
        // origin by the ball and tinted through its light.
        GameObject point = Ball.FishList[0].GetComponent<BigFish>().point;
        Color[] colours = { Blue, Red, Green };
        foreach (Color colour in colours)
        {
            Spawn(point, 0, 0).GetComponent<Light2D>().color = colour;
        }
        Run(1.5f);
        // After 1.5 s each gauge has gained 0.04 without lighting. In ColorPointList, index 1 is
        // red and index 2 is green, as the steps below use.
        foreach (GameObject gauge in Ball.ColorPointList)
        {
            Assert.Equal(0.04f, gauge.GetComponent<Image>().fillAmount, 4);
            Assert.False(gauge.GetComponent<Light2D>().enabled);
        }

        Ball.WhalePoint.tag = "WhalePoint";
        // The second-last FishList entry is the whale, spawned out of view at (30, 10) and held
        // still.
        Spawn(Ball.FishList[Ball.FishList.Length - 2], 30, 10).GetComponent<whale>().moveSpeed = 0;
        GameObject red = Ball.ColorPointList[1];
        red.GetComponent<Image>().fillAmount = 0.97f;
        Spawn(point, 0, 0).GetComponent<Light2D>().color = Red;
        // 0.97 plus 0.04 would pass 1, but the gauge stops at 1 and lights. With WhaleExist still
        // false, no whale point is released.
        Run(1.5f);
        Assert.Equal(1, red.GetComponent<Image>().fillAmount);
        Assert.True(red.GetComponent<Light2D>().enabled);
        Assert.Empty(Tagged("WhalePoint"));

        Ball.WhaleExist = true;
        Ball.ColorPointList[2].GetComponent<Image>().fillAmount = 0.97f;
        // Once WhaleExist is set, filling the green gauge releases a whale point of that colour.
        Spawn(point, 0, 0).GetComponent<Light2D>().color = Green;
        Run(1.5f);
        Assert.Equal(Green, Tagged("WhalePoint")[0].GetComponent<Light2D>().color);
    }

    [Fact]
    public void EachStepOfPaintedFishWidensTheViewAndBringsFishOnce()
    {
        Load("Game");
        // Tagging the small fish prefab lets the copies brought at each step be counted.
        Ball.FishList[Ball.FishList.Length - 1].tag = "SmallFish";
        Run(1.6f);
        // Setting ColorFish_Amount directly skips painting; a value of 3 reaches the first step.
        Ball.ColorFish_Amount = 3;
        Run(1.6f);
        Assert.True(Ball.Camera.GetComponent<Animator>().GetBool("Big"));
        Assert.Equal(18, Ball.fishDestroy);
        Assert.Equal(14, Ball.MoveMax_X);
        Assert.Equal(10.7f, Ball.MoveMax_Y);
        // The first step sets Big on the camera, fishDestroy to 18 and the bounds to 14 by 10.7.
        // It also brings three more big fish for 6 in all, with no small fish yet.
        Assert.Equal(6, Tagged("Fish").Length);
        Assert.Empty(Tagged("SmallFish"));

        // Passing 4 first and then jumping to 10 checks that crossing into a step brings its fish
        // only once: 6 becomes 9.
        Ball.ColorFish_Amount = 4;
        Run(0.1f);
        Ball.ColorFish_Amount = 10;
        Run(1.6f);
        Assert.True(Ball.Camera.GetComponent<Animator>().GetBool("Bigger"));
        Assert.Equal(22, Ball.fishDestroy);
        Assert.Equal(9, Tagged("Fish").Length);
        Assert.Single(Tagged("SmallFish"));
        // After 20 s a second small fish has arrived, so small fish keep coming at this step.
        Run(20);
        Assert.Equal(2, Tagged("SmallFish").Length);

        Ball.ColorFish_Amount = 11;
        Run(0.1f);
        // At 20 the third step gives Biggest, fishDestroy 28, bounds of 23.7 by 21.8, 12 big fish
        // and one Finish object at y = 10.
        Ball.ColorFish_Amount = 20;
        Run(1.6f);
        Assert.True(Ball.Camera.GetComponent<Animator>().GetBool("Biggest"));
        Assert.Equal(28, Ball.fishDestroy);
        Assert.Equal(23.7f, Ball.MoveMax_X);
        Assert.Equal(21.8f, Ball.MoveMax_Y);
        Assert.Equal(12, Tagged("Fish").Length);
        Assert.Single(Tagged("Finish"));
        Assert.Equal(10, Tagged("Finish")[0].transform.position.y);
    }

    [Fact]
    public void TheWhaleShakesTheCameraCallsEveryFishAndThenExists()
    {
        Load("Game");
        Ball.ColorPointList[1].GetComponent<Light2D>().enabled = true;
        Ball.WhalePoint.tag = "WhalePoint";
        Run(1.6f);
        Ball.ColorFish_Amount = 20;
        Run(0.1f);
        // Reaching 20 brings the whale, which is then found through whale.instance.
        whale body = whale.instance;
        body.Voice.tag = "Voice";
        // This is the camera's resting position, which the shake must leave and return to.
        Vector3 rest = new Vector3(0, 8.55f, -100);
        body.transform.position = new Vector3(11.1f, 10, 0);
        // With the whale at (11.1, 10), the shake starts within 0.3 s. The camera leaves rest,
        // isWhale is set, voices appear, the whale sounds and every fish speeds to 10 in either
        // direction.
        Run(0.3f);
        Assert.True(body.isShake);
        Assert.NotEqual(rest, Ball.Camera.transform.position);
        Assert.True(Ball.isWhale);
        Assert.NotEmpty(Tagged("Voice"));
        Assert.True(body.GetComponent<AudioSource>().isPlaying);
        foreach (GameObject fish in Tagged("Fish"))
        {
            Assert.Equal(10, Mathf.Abs(fish.GetComponent<BigFish>().moveSpeed));
        }

        // 0.4 s later the shake is over. WhaleExist replaces isWhale, the camera is back at rest,
        // the end music plays, a single whale point is present and the whale has moved left past x
        // = 11.
        Run(0.4f);
        Assert.True(Ball.WhaleExist);
        Assert.False(Ball.isWhale);
        Assert.Equal(rest, Ball.Camera.transform.position);
        Assert.True(Ball.endAudio.isPlaying);
        Assert.Single(Tagged("WhalePoint"));
        Assert.True(body.transform.position.x < 11);

        // At -25.5 and at 25.5 the whale turns back inward.
        body.transform.position = new Vector3(-25.5f, 10, 0);
        Run(0.5f);
        Assert.True(body.transform.position.x > -25.5f);
        body.transform.position = new Vector3(25.5f, 10, 0);
        Run(0.5f);
        Assert.True(body.transform.position.x < 25.5f);
        // Every mask shows the whale's own sprite.
        foreach (GameObject mask in body.mask)
        {
            Assert.Same(body.GetComponent<Image>().sprite, mask.GetComponent<Image>().sprite);
        }
    }

    [Fact]
    public void WhalePointsPourIntoTheWhaleMaskOfTheirColourAndGo()
    {
        Load("Game");
        // Tagging the whale point prefab lets the test check that all three points are gone.
        Ball.WhalePoint.tag = "WhalePoint";
        whale body = Spawn(Ball.FishList[Ball.FishList.Length - 2], 30, 10).GetComponent<whale>();
        body.moveSpeed = 0;
        // The blue and red gauges are lit and the green one is not, so the game must not end.
        Ball.ColorPointList[0].GetComponent<Light2D>().enabled = true;
        Ball.ColorPointList[1].GetComponent<Light2D>().enabled = true;
        foreach (Color colour in new[] { Red, Green, Blue })
        {
            Spawn(Ball.WhalePoint, 25, 10).GetComponent<Light2D>().color = colour;
        }
        Run(1.5f);
        // After 1.5 s two masks hold 0.28 to 0.295 and the third holds 0.37 to 0.39.
        Assert.InRange(body.mask[0].GetComponent<Image>().fillAmount, 0.28f, 0.295f);
        Assert.InRange(body.mask[1].GetComponent<Image>().fillAmount, 0.28f, 0.295f);
        Assert.InRange(body.mask[2].GetComponent<Image>().fillAmount, 0.37f, 0.39f);
        Assert.Empty(Tagged("WhalePoint"));
        Assert.False(Ball.gameover);
    }

    [Fact]
    public void AWhalePointWithAllGaugesLitEndsTheGame()
    {
        Load("Game");
        // Unlike the previous fact, every gauge is lit, so a whale point reaching the whale ends
        // the game.
        Ball.ColorFish_Amount = 20;
        Run(0.1f);
        whale body = whale.instance;
        body.endpoint.tag = "EndPoint";
        foreach (GameObject gauge in Ball.ColorPointList)
        {
            gauge.GetComponent<Light2D>().enabled = true;
        }
        Spawn(Ball.WhalePoint, body.transform.position.x, 10).GetComponent<Light2D>().color = Blue;
        // After 0.5 s the whale sits at the ball's (0, 10) and shakes. The game is over and the
        // end music is switched off.
        Ball.transform.position = new Vector3(0, 10, 0);
        Run(0.5f);
        Assert.True(Ball.gameover);
        Assert.False(Ball.endAudio.enabled);
        Assert.Equal(new Vector3(0, 10, 0), body.transform.position);
        Assert.True(body.isShake);

        // Four seconds on, 35 to 45 end points are present and the background and the ball have
        // taken colour.
        Run(4);
        Assert.InRange(Tagged("EndPoint").Length, 35, 45);
        Assert.NotEqual(White, GameObject.FindGameObjectWithTag("backGround").GetComponent<SpriteRenderer>().color);
        Assert.NotEqual(White, Ball.GetComponent<SpriteRenderer>().color);
        BigFish fish = Spawn(Ball.FishList[0], -27.5f, 0).GetComponent<BigFish>();
        BigFish mirrored = Spawn(Ball.FishList[0], 27.5f, 0).GetComponent<BigFish>();
        // Scale x -1 mirrors the right-hand fish. After 8.5 s both fish have moved toward the
        // centre, the whale drifts at 0.5 and the end image is still below full alpha, reaching it
        // 4.5 s later.
        mirrored.transform.localScale = new Vector3(-1, 1, 1);
        Run(8.5f);
        Assert.True(fish.transform.position.x > -27.5f);
        Assert.True(mirrored != null && mirrored.transform.position.x < 27.5f);
        Assert.Equal(0.5f, body.moveSpeed);
        Assert.True(InstanMoveBtn.instance.EndImage.color.a < 1);
        Run(4.5f);
        Assert.True(InstanMoveBtn.instance.EndImage.color.a >= 1);
    }
}
