/*
 * Drives the player ball and the level's growth. Each frame it reads the input axes to move, flip
 * and clamp the ball, tints the ball's light from the mask image, and checks ColorFish_Amount
 * against its thresholds. Touching a Stone starts a coroutine that fills Ball_mask with the
 * stone's color while the contact lasts. SpawnFish places fish at the side edges; BigFish adds to
 * ColorFish_Amount as they are painted, and at 3, 10 and 20 the camera zooms out, the bounds widen
 * and more fish spawn. Other scripts reach this object through the static instance set in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallControl : MonoBehaviour
{
    public static BallControl instance;

    public float _moveSpeed = 5f;
    public Vector2 _moveVector;

    public bool isfishcoll;
    public bool iscolorcoll;

    public GameObject Ball_mask;
    public Color mask_color;

    public GameObject ball_light;

    public GameObject point;
    public GameObject WhalePoint;

    public GameObject[] FishList;
    private GameObject fish;

    /// <summary>
    /// Fish spawn at x = ±fishDestroy, and BigFish replaces any fish that goes beyond it;
    /// Math_Amount raises it to 18, 22 and 28.
    /// </summary>
    public float fishDestroy = 13f;

    public GameObject Camera;

    public int ColorFish_Amount;

    public float MoveMax_X = 8.6f;
    public float MoveMax_Y = 4.6f;

    /// <summary>
    /// Lets each Math_Amount threshold spawn only once, even though Math_Amount runs every frame:
    /// it is cleared when a threshold fires and set again at the next count.
    /// </summary>
    public bool isSpawn;
    public bool isWhale;
    public bool WhaleExist;

    public bool gameover;

    public AudioSource endAudio;

    public GameObject[] ColorPointList;
    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        Screen.SetResolution(1920, 1080, false);
        isSpawn = true;
        StartCoroutine(SpawnFish_Start());
        StartCoroutine(Point());
    }
    private IEnumerator SpawnFish_Start()
    {
        yield return new WaitForSeconds(0.5f);
        SpawnFish();
        yield return new WaitForSeconds(0.5f);
        SpawnFish();
        yield return new WaitForSeconds(0.5f);
        SpawnFish();
    }
    IEnumerator Point()
    {
        while (true)
        {
            Instantiate(point, transform.position, transform.rotation);

            yield return new WaitForSeconds(0.25f);
        }
    }

    private float euler_Z;
    private Vector3 fishPos;
    private int fishScale;

    /// <summary>
    /// Every 20 s this launches the last FishList entry from a random edge. The int overload of
    /// Random.Range excludes its maximum, so case 0, for example, gets an angle of 160 to 199
    /// degrees.
    /// </summary>
    IEnumerator SpawnSmallFish()
    {
        while (true)
        {
            switch (Random.Range(0, 4))
            {
                case 0:
                    fishPos = new Vector3(fishDestroy, Random.Range(-2f, MoveMax_Y - 3f), 0);
                    euler_Z = Random.Range(160, 200);
                    break;
                case 1:
                    fishPos = new Vector3(-fishDestroy, Random.Range(-2f, MoveMax_Y - 3f), 0);
                    euler_Z = Random.Range(-20, 20);
                    break;
                case 2:
                    fishPos = new Vector3(Random.Range(-4f, 4f), MoveMax_Y + 1.5f, 0);
                    euler_Z = Random.Range(250, 290);
                    break;
                case 3:
                    fishPos = new Vector3(Random.Range(-4f, 4f), -6, 0);
                    euler_Z = Random.Range(70, 110);
                    break;
            }
            Instantiate(FishList[FishList.Length - 1], fishPos, Quaternion.Euler(0, 0, euler_Z));

            yield return new WaitForSeconds(20f);
        }
    }
    private void Update()
    {
        ball_light.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = Ball_mask.GetComponent<Image>().color;
        // An emptied mask holds no color, so the fish-touch flag is dropped.
        if (Ball_mask.GetComponent<Image>().fillAmount == 0)
        {
            isfishcoll = false;
        }

        BallMove();
        if (Input.GetAxis("Horizontal") < 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else if (Input.GetAxis("Horizontal") > 0)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        // The position is clamped after moving. The lower y bound stays at -4.6, while the other
        // bounds follow MoveMax_X and MoveMax_Y.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -MoveMax_X, MoveMax_X), Mathf.Clamp(transform.position.y, -4.6f, MoveMax_Y), 0);

        Math_Amount();
    }

    /// <summary>
    /// Example: the third colored fish makes the count 3, so the camera zooms, the bounds widen to
    /// 14 by 10.7 and three fish spawn; at 4, isSpawn is re-armed for the threshold at 10.
    /// </summary>
    public void Math_Amount()
    {
        if (ColorFish_Amount == 3)
        {
            Camera.GetComponent<Animator>().SetBool("Big", true);
            fishDestroy = 18f;
            MoveMax_X = 14f;
            MoveMax_Y = 10.7f;
            if (isSpawn)
            {
                isSpawn = false;
                StartCoroutine(SpawnFish_Start());
            }
        }
        else if (ColorFish_Amount == 4)
        {
            isSpawn = true;
        }
        else if (ColorFish_Amount == 10)
        {
            Camera.GetComponent<Animator>().SetBool("Bigger", true);
            fishDestroy = 22f;
            MoveMax_X = 17.5f;
            MoveMax_Y = 14.7f;
            if(isSpawn)
            {
                isSpawn = false;
                StartCoroutine(SpawnFish_Start());
                StartCoroutine(SpawnSmallFish());
            }
        }
        else if (ColorFish_Amount == 11)
        {
            isSpawn = true;
        }
        else if (ColorFish_Amount == 20)
        {
            Camera.GetComponent<Animator>().SetBool("Biggest", true);
            fishDestroy = 28f;
            MoveMax_X = 23.7f;
            MoveMax_Y = 21.8f;
            if (isSpawn)
            {
                isSpawn = false;
                StartCoroutine(SpawnFish_Start());
                Instantiate(FishList[FishList.Length - 2], new Vector3(36, 10, 0), Quaternion.Euler(0, 0, 0));
            }
        }
    }

    /// <summary>
    /// When any contact ends, both flags are cleared, and ball_mask stops at its next tick.
    /// </summary>
    private void OnCollisionExit2D(Collision2D collision)
    {
        iscolorcoll = false;
        isfishcoll = false;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Stone")
        {
            GetComponent<AudioSource>().Play();
            iscolorcoll = true;
            Ball_mask.transform.SetParent(transform);

            // A stone of another color restarts the fill from empty; a stone of the same color
            // continues the current fill.
            if (Ball_mask.GetComponent<Image>().color != collision.gameObject.GetComponent<SpriteRenderer>().color)
            {
                Ball_mask.GetComponent<Image>().fillAmount = 0;
            }
            Ball_mask.GetComponent<Image>().color = collision.gameObject.GetComponent<SpriteRenderer>().color;
            // The string-based stop matches the string-based start, so repeated touches restart a
            // single fill loop instead of stacking loops that would fill faster.
            StopCoroutine("ball_mask");
            StartCoroutine("ball_mask");
        }
    }

    /// <summary>
    /// The mask gains 0.05 every 0.1 s, so an empty mask fills after 20 ticks, about 2 s of
    /// contact.
    /// </summary>
    IEnumerator ball_mask()
    {
        while (iscolorcoll)
        {
            Ball_mask.GetComponent<Image>().fillAmount += 0.05f;

            yield return new WaitForSeconds(0.1f);
        }
    }

    public void BallMove()
    {
        // Translate works in local space, which follows rotation but not scale, so the localScale
        // flips in Update don't reverse movement.
        _moveVector.Set(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
        transform.Translate(_moveVector * _moveSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Spawns one of the first three FishList entries at one side edge, with y from -3 to MoveMax_Y
    /// - 1. BigFish calls this to replace each fish that leaves the band.
    /// </summary>
    public void SpawnFish()
    {
        int pos_random = Random.Range(0, 2);
        int fishType_random = Random.Range(0, 3);
        switch (pos_random)
        {
            case 0:
                fishPos = new Vector3(fishDestroy, Random.Range(-3f, MoveMax_Y - 1f), 0);
                fishScale = 1;
                break;
            case 1:
                fishPos = new Vector3(-fishDestroy, Random.Range(-3f, MoveMax_Y - 1f), 0);
                fishScale = -1;
                break;
        }
        fish = Instantiate(FishList[fishType_random], fishPos, Quaternion.identity);
        // The mirroring happens before the fish's Start runs later in the frame, so BigFish.Start
        // sees the negative scale and reverses its speed.
        if (fishScale == -1)
        {
            fish.transform.localScale = new Vector3(-fish.transform.localScale.x, fish.transform.localScale.y, fish.transform.localScale.z);
        }
    }
}
