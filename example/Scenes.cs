/*
 * Register only records BuildTitle and BuildGame; each runs later, when its scene loads, after
 * every earlier object has been destroyed. Place makes a live object at a given spot and tag.
 * Prefab makes one flagged isPrefab, which Instantiate copies together with its children, pointing
 * the copies' inner references at their own parts. AddComponent on a live object sends Awake at
 * once, so fields assigned after it are set by the time Start runs in the next Engine.Step, but
 * not during Awake.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the Title and Game scenes in code, with the objects, prefabs and fields that the scripts
/// use, and registers them with the SceneManager. Art is a blank placeholder sprite.
/// </summary>
public static class Scenes
{
    static readonly Sprite placeholder = new Sprite();

    public static void Register()
    {
        SceneManager.AddScene("Title", BuildTitle);
        SceneManager.AddScene("Game", BuildGame);
    }

    static void BuildTitle()
    {
        GameObject loader = new GameObject("Loader");
        loader.AddComponent<LevelLoader>().anim = loader.AddComponent<Animator>();

        GameObject title = new GameObject("Title");
        title.AddComponent<Spawnner>().point = Prefab("Point");
        // With no Rigidbody2D in this scene as built, this collider touches nothing; it is here so
        // the object hears OnMouseDown and OnMouseUp, which the engine sends to every object with
        // a collider.
        AddCollider<CircleCollider2D>(title, 1, false);
    }

    static void BuildGame()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 8.55f, -100);
        camera.AddComponent<Animator>();
        GameObject canvas = new GameObject("Canvas");

        // Blue, Red, Green is the order ColorPointList gets, and the host's status line labels the
        // gauges by index with B, R and G in that same order.
        GameObject[] gauges =
        {
            Gauge("BlueGauge", -7, new Color(0, 0, 1, 1)),
            Gauge("RedGauge", -6, new Color(1, 0, 0, 1)),
            Gauge("GreenGauge", -5, new Color(0, 1, 0, 1)),
        };
        // Stones sit at y -4 with solid colliders, so the ball, starting at the origin, meets one
        // through OnCollisionEnter2D only once their centres are under 1 apart (0.5 + 0.5).
        Stone("RedStone", -4, new Color(1, 0, 0, 1));
        Stone("GreenStone", 0, new Color(0, 1, 0, 1));
        Stone("BlueStone", 4, new Color(0, 0, 1, 1));

        GameObject background = Place("Background", 0, 0, "backGround");
        background.AddComponent<SpriteRenderer>();
        // A trigger of radius 60 on the origin holds the ball's start: distance 0 is under 60 +
        // 0.5, so with the ball's Rigidbody2D the pair touches from the first physics step.
        AddCollider<CircleCollider2D>(background, 60, true);

        GameObject endAudio = new GameObject("EndAudio");
        endAudio.AddComponent<AudioSource>();
        GameObject endImage = new GameObject("EndImage");
        endImage.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

        GameObject ballMask = new GameObject("BallMask");
        ballMask.transform.SetParent(canvas.transform);
        // Image fill starts at 1 in this engine, so the mask is emptied here.
        ballMask.AddComponent<Image>().fillAmount = 0;

        GameObject ball = Place("Ball", 0, 0, "Player");
        GameObject ballLight = new GameObject("BallLight");
        ballLight.transform.SetParent(ball.transform);
        ballLight.AddComponent<Light2D>();
        // Any Awake on BallControl runs on this line, before the fields below are set.
        BallControl control = ball.AddComponent<BallControl>();
        control.Ball_mask = ballMask;
        control.ball_light = ballLight;
        control.point = Prefab("Point");
        control.WhalePoint = Prefab("WhalePoint");
        // Components added to a prefab get no Awake now; each copy gets its Awake when
        // instantiated.
        control.WhalePoint.AddComponent<Whalepoint>();
        control.WhalePoint.AddComponent<Light2D>();
        control.Camera = camera;
        control.endAudio = endAudio.GetComponent<AudioSource>();
        control.ColorPointList = gauges;
        // Prefabs only: indices 0 to 2 are big fish whose moveSpeed and color_speed fall together
        // (2/5, 1.5/4, 1/3), 3 is the whale and 4 the small fish.
        control.FishList = new GameObject[] { FishPrefab("BigFish1", 2, 5), FishPrefab("BigFish2", 1.5f, 4), FishPrefab("BigFish3", 1, 3), WhalePrefab(), SmallFishPrefab() };
        ball.AddComponent<SpriteRenderer>();
        ball.AddComponent<AudioSource>();
        ball.AddComponent<Rigidbody2D>();
        AddCollider<CircleCollider2D>(ball, 0.5f, false);

        GameObject touchArea = new GameObject("TouchArea");
        InstanMoveBtn touch = touchArea.AddComponent<InstanMoveBtn>();
        touch.MoveBtn = Prefab("MoveBtn");
        // The knob is a child of MoveBtn, so each copy of MoveBtn carries its own knob and its Btn
        // is pointed at that copied transform.
        touch.MoveBtn.AddComponent<MoveBtn>().Btn = Prefab("Knob", touch.MoveBtn).transform;
        touch.canvas = canvas.transform;
        touch.Ball = ball;
        touch.EndImage = endImage.GetComponent<SpriteRenderer>();
        // Radius 0 still counts as a collider, which is what makes the touch area hear the mouse
        // press and release.
        AddCollider<CircleCollider2D>(touchArea, 0, true);
    }

    static GameObject Gauge(string name, float x, Color color)
    {
        GameObject gauge = Place(name, x, 4);
        gauge.AddComponent<Image>().fillAmount = 0;
        Light2D light = gauge.AddComponent<Light2D>();
        light.color = color;
        light.enabled = false;
        return gauge;
    }

    static void Stone(string name, float x, Color color)
    {
        GameObject stone = Place(name, x, -4, "Stone");
        stone.AddComponent<SpriteRenderer>().color = color;
        AddCollider<CircleCollider2D>(stone, 0.5f, false);
    }

    static GameObject FishPrefab(string name, float moveSpeed, float colorSpeed)
    {
        // The mask and colour point are separate prefabs, not children of the fish, so a copied
        // fish keeps referring to these originals; the same holds for the whale's endpoint and
        // Voice.
        GameObject mask = Prefab("FishMask");
        mask.AddComponent<fish_Mask>();
        // Empty until its Start, so the fish doesn't read a new layer as full.
        mask.AddComponent<Image>().fillAmount = 0;
        mask.AddComponent<Light2D>().enabled = false;

        GameObject point = Prefab("ColorPoint");
        point.AddComponent<ColorPoint>();
        point.AddComponent<Light2D>();

        GameObject fish = Prefab(name, null, "Fish");
        BigFish bigFish = fish.AddComponent<BigFish>();
        bigFish.fish_mask = mask;
        bigFish.point = point;
        bigFish.moveSpeed = moveSpeed;
        bigFish.color_speed = colorSpeed;
        fish.AddComponent<Image>().sprite = placeholder;
        fish.AddComponent<AudioSource>();
        fish.AddComponent<Animator>();
        AddCollider<PolygonCollider2D>(fish, 1, false);
        return fish;
    }

    static GameObject WhalePrefab()
    {
        GameObject endLight = Prefab("EndPoint");
        endLight.AddComponent<endPoint>().moveSpeed = 2;
        endLight.AddComponent<Light2D>();
        endLight.AddComponent<Rigidbody2D>();
        AddCollider<CircleCollider2D>(endLight, 0.3f, true);

        GameObject body = Prefab("Whale", null, "Finish");
        whale script = body.AddComponent<whale>();
        script.moveSpeed = 3;
        script.Voice = Prefab("Voice");
        script.endpoint = endLight;
        // Whalepoint pours red into mask 0, green into 1 and blue into 2.
        script.mask = new GameObject[] { MaskPrefab("RedMask", body), MaskPrefab("GreenMask", body), MaskPrefab("BlueMask", body) };
        body.AddComponent<Image>().sprite = placeholder;
        body.AddComponent<AudioSource>();
        return body;
    }

    static GameObject MaskPrefab(string name, GameObject body)
    {
        GameObject mask = Prefab(name, body);
        mask.AddComponent<Image>().fillAmount = 0;
        // Each mask is a child of the whale body, so instantiating the body copies the masks too,
        // and their Whale fields and the whale's mask array are pointed at those copies.
        mask.AddComponent<WhaleMask>().Whale = body;
        return mask;
    }

    static GameObject SmallFishPrefab()
    {
        GameObject fish = Prefab("SmallFish");
        fish1 script = fish.AddComponent<fish1>();
        script.moveSpeed = 3;
        script.Light = Prefab("FishLight", fish);
        script.Light.AddComponent<Light2D>();
        fish.AddComponent<SpriteRenderer>();
        fish.AddComponent<Rigidbody2D>();
        fish.AddComponent<Animator>();
        // As a trigger, the small fish meets other colliders only through OnTriggerEnter2D, never
        // through collisions.
        AddCollider<CircleCollider2D>(fish, 0.5f, true);
        return fish;
    }

    static GameObject Place(string name, float x, float y, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    static GameObject Prefab(string name, GameObject parent = null, string tag = "Untagged")
    {
        // isPrefab is set in the initializer, before any component is added, so AddComponent skips
        // Awake for every part of the prefab.
        GameObject prefab = new GameObject(name) { isPrefab = true, tag = tag };
        prefab.transform.SetParent(parent?.transform);
        return prefab;
    }

    static void AddCollider<T>(GameObject o, float radius, bool isTrigger) where T : Collider2D, new()
    {
        T collider = o.AddComponent<T>();
        // Two colliders touch while their centres are closer than the sum of their radii, e.g. a
        // ball of 0.5 and a fish of 1 once under 1.5 apart.
        collider.radius = radius;
        collider.isTrigger = isTrigger;
    }
}
