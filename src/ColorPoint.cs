/*
 * Carries one primary-colored light from a finished fish to the ColorPointList slot for its color.
 * On arrival it adds 0.04 to that slot's fill and destroys itself. When a slot first becomes full,
 * its light is switched on, and while a whale exists, a WhalePoint of the same color is spawned.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorPoint : MonoBehaviour
{
    public GameObject Target;
    private GameObject whalepoint;
    void Start()
    {
        point_target();
    }

    public void point_target()
    {
        // Blue is checked first, then red, then green; for the primaries that ChangeColorPoint
        // assigns, only one channel is 1.
        if (GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color.b == 1)
        {
            Target = BallControl.instance.ColorPointList[0];
        }
        else if (GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color.r == 1)
        {
            Target = BallControl.instance.ColorPointList[1];
        }
        else if (GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color.g == 1)
        {
            Target = BallControl.instance.ColorPointList[2];
        }
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, Target.transform.position, Time.deltaTime * 8f);
        // MoveTowards lands exactly on the target once it is within one step, so this equality is
        // reached. At 0.04 per point, roughly 25 points fill a slot.
        if (transform.position == Target.transform.position)
        {
            if (Target.GetComponent<Image>().fillAmount < 1)
            {
                Target.GetComponent<Image>().fillAmount += 0.04f;
                if (Target.GetComponent<Image>().fillAmount >= 1)
                {
                    if (BallControl.instance.WhaleExist)
                    {
                        whalepoint = Instantiate(BallControl.instance.WhalePoint, transform.position, Quaternion.identity);
                        whalepoint.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color;
                    }
                    Target.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().enabled = true;
                }
            }
            Destroy(gameObject);
        }
    }
}
