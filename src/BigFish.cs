/*
 * Moves a fish across the screen and lets the player paint it. Touching the fish while the ball
 * carries a non-white color layers a fish_Mask image over it, and the fill starts from the side
 * the ball came in on. Once a mask is full, the fish lights up in that color and speeds up, and
 * its collider becomes a trigger. It also releases two color points toward their matching slots
 * and adds one to ColorFish_Amount. Fish that pass ±fishDestroy are destroyed and replaced through
 * BallControl.SpawnFish.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigFish : MonoBehaviour
{
    public static BigFish instance;

    public GameObject fish_mask;
    private GameObject Fish_Mask;
    /// <summary>
    /// Depth offset for the next mask. Each touch puts a new layer at z = -maskZ and then raises
    /// maskZ by 0.1, so later layers sit at more negative z.
    /// </summary>
    public float maskZ;
    public float color_speed;

    public float moveSpeed;

    public GameObject point;
    private GameObject Color_Point1;
    private GameObject Color_Point2;

    /// <summary>
    /// isAdd makes the fish count only once, and isSound makes the full-mask sound and the point
    /// spawn happen only once.
    /// </summary>
    private bool isAdd;
    private bool isSound;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        maskZ = 0.1f;
        isAdd = true;
        isSound = true;
        // SpawnFish mirrors left-edge fish before Start runs. Because Update translates along
        // local left, the negated speed makes those fish move right.
        if (transform.localScale.x < 0)
        {
            moveSpeed = -moveSpeed;
        }
    }


    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // A white ball color means there is nothing to paint, so the touch is ignored.
            if (BallControl.instance.Ball_mask.GetComponent<Image>().color != new Color(1, 1, 1, 1))
            {
                BallControl.instance.mask_color = BallControl.instance.Ball_mask.GetComponent<Image>().color;
                BallControl.instance.isfishcoll = true;
                // A touch again within 0.1 s would else leave the earlier layer filling too.
                if (Fish_Mask != null)
                {
                    Fish_Mask.GetComponent<fish_Mask>().StopAllCoroutines();
                }
                Fish_Mask = Instantiate(fish_mask, new Vector3(transform.position.x, transform.position.y, -maskZ), transform.rotation);
                Fish_Mask.transform.localScale = transform.localScale;
                Fish_Mask.GetComponent<fish_Mask>().color_speed = color_speed;
                Fish_Mask.GetComponent<fish_Mask>().Fish = gameObject;

                // Whichever axis has the larger offset from ball to fish picks the fill direction,
                // with ties going vertical, and the origin is the side the ball is on. Example:
                // with the ball at (2, 0.5) and the fish at (0, 0), |dx| of 2 exceeds |dy| of 0.5,
                // so the fill is horizontal from the right (origin 1).
                if (Mathf.Abs(collision.gameObject.transform.position.x - transform.position.x) <= Mathf.Abs(collision.gameObject.transform.position.y - transform.position.y))
                {
                    if (collision.gameObject.transform.position.y >= transform.position.y)
                    {
                        Fish_Mask.GetComponent<Image>().fillMethod = Image.FillMethod.Vertical;
                        Fish_Mask.GetComponent<Image>().fillOrigin = 1;
                    }
                    else
                    {
                        Fish_Mask.GetComponent<Image>().fillMethod = Image.FillMethod.Vertical;
                        Fish_Mask.GetComponent<Image>().fillOrigin = 0;
                    }
                }
                else
                {
                    if (collision.gameObject.transform.position.x >= transform.position.x)
                    {
                        Fish_Mask.GetComponent<Image>().fillMethod = Image.FillMethod.Horizontal;
                        Fish_Mask.GetComponent<Image>().fillOrigin = 1;

                        // The mask copies the fish's negative scale, which mirrors the image, so
                        // the origin index is swapped to keep the fill starting on the ball's side
                        // in world space.
                        if (transform.localScale.x < 0)
                        {
                            Fish_Mask.GetComponent<Image>().fillOrigin = 0;
                        }
                    }
                    else
                    {
                        Fish_Mask.GetComponent<Image>().fillMethod = Image.FillMethod.Horizontal;
                        Fish_Mask.GetComponent<Image>().fillOrigin = 0;

                        if (transform.localScale.x < 0)
                        {
                            Fish_Mask.GetComponent<Image>().fillOrigin = 1;
                        }
                    }
                }

                Fish_Mask.transform.SetParent(transform);
                maskZ += 0.1f;

                collision.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
        }
    }

    /// <summary>
    /// When any contact ends, both ball flags are cleared, which also stops BallControl's mask fill
    /// loop.
    /// </summary>
    private void OnCollisionExit2D(Collision2D collision)
    {
        BallControl.instance.iscolorcoll = false;
        BallControl.instance.isfishcoll = false;
    }

    /// <summary>
    /// Colors the two points from the mask color by exact match. A primary color goes to both
    /// points, while yellow, magenta and cyan are split into two of red, green and blue, so each
    /// point carries one primary for ColorPoint to route. Any other color leaves the points as the
    /// prefab made them. It runs in the same frame as the Instantiate calls, before
    /// ColorPoint.Start reads the colors.
    /// </summary>
    public void ChangeColorPoint()
    {
        if (Fish_Mask.GetComponent<Image>().color == new Color(1, 0, 0, 1))
        {
            Color_Point1.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = Fish_Mask.GetComponent<Image>().color;
            Color_Point2.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = Fish_Mask.GetComponent<Image>().color;
        }
        else if (Fish_Mask.GetComponent<Image>().color == new Color(0, 1, 0, 1))
        {
            Color_Point1.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = Fish_Mask.GetComponent<Image>().color;
            Color_Point2.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = Fish_Mask.GetComponent<Image>().color;
        }
        else if (Fish_Mask.GetComponent<Image>().color == new Color(0, 0, 1, 1))
        {
            Color_Point1.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = Fish_Mask.GetComponent<Image>().color;
            Color_Point2.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = Fish_Mask.GetComponent<Image>().color;
        }
        else if (Fish_Mask.GetComponent<Image>().color == new Color(1, 1, 0, 1))
        {
            Color_Point1.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = new Color(1, 0, 0, 1);
            Color_Point2.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = new Color(0, 1, 0, 1);
        }
        else if (Fish_Mask.GetComponent<Image>().color == new Color(1, 0, 1, 1))
        {
            Color_Point1.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = new Color(1, 0, 0, 1);
            Color_Point2.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = new Color(0, 0, 1, 1);
        }
        else if (Fish_Mask.GetComponent<Image>().color == new Color(0, 1, 1, 1))
        {
            Color_Point1.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = new Color(0, 0, 1, 1);
            Color_Point2.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = new Color(0, 1, 0, 1);
        }
    }
    private void Update()
    {
        // The replacement is spawned before this fish is destroyed, so the number of fish in play
        // stays the same.
        if (transform.position.x > BallControl.instance.fishDestroy || transform.position.x < -BallControl.instance.fishDestroy)
        {
            BallControl.instance.SpawnFish();
            Destroy(gameObject);
        }

        // This is set every frame while the condition holds, overriding any earlier speed; a
        // mirrored fish gets -10 so it keeps its direction.
        if (BallControl.instance.isWhale && !BallControl.instance.WhaleExist)
        {
            moveSpeed = 10;
            if (transform.localScale.x < 0)
            {
                moveSpeed = -10;
            }
        }
        transform.Translate(Vector2.left * Time.deltaTime * moveSpeed);

        // After game over, a fish passing x = -27 while facing left, or a mirrored one passing
        // x = 27, is turned 180 degrees about Y, so its local left now carries it back.
        if (BallControl.instance.gameover == true)
        {
            if (transform.position.x < -27f && transform.localScale.x > 0)
            {
                transform.rotation = Quaternion.Euler(0, 180, 0);
            }
            if (transform.position.x > 27f && transform.localScale.x < 0)
            {
                transform.rotation = Quaternion.Euler(0, 180, 0);
            }
        }
        if (Fish_Mask != null)
        {
            if (Fish_Mask.GetComponent<Image>().fillAmount == 1)
            {
                Fish_Mask.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().enabled = true;
                Fish_Mask.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = Fish_Mask.GetComponent<Image>().color;

                // Runs once per fish: it plays the sound, clears the ball's flags, and spawns two
                // points offset 0.4 up-left and 0.4 down-right of the fish.
                if (isSound)
                {
                    GetComponent<AudioSource>().Play();
                    BallControl.instance.iscolorcoll = false;
                    BallControl.instance.isfishcoll = false;
                    Color_Point1 = Instantiate(point, new Vector3(transform.position.x - 0.4f, transform.position.y + 0.4f, 0), transform.rotation);
                    Color_Point2 = Instantiate(point, new Vector3(transform.position.x + 0.4f, transform.position.y - 0.4f, 0), transform.rotation);
                    ChangeColorPoint();
                    isSound = false;
                }

                // These lines run every frame while the mask is full. The trigger collider no
                // longer raises OnCollisionEnter2D, so the fish can't be painted again.
                GetComponent<Animator>().SetBool("Fast", true);
                moveSpeed = 5f;
                if (transform.localScale.x < 0)
                {
                    moveSpeed = -5;
                }
                GetComponent<PolygonCollider2D>().isTrigger = true;

                // isAdd makes this fish count only once toward the thresholds in
                // BallControl.Math_Amount.
                if (isAdd)
                {
                    isAdd = false;
                    BallControl.instance.ColorFish_Amount++;
                }
            }
        }
    }
}
