/*
 * Flies a colored light to the object tagged Finish. On arrival, it drains the light's radius
 * while filling the whale mask for its color. After draining, it checks whether all three
 * ColorPointList lights are on; if they are, it sets game over and starts the whale's end
 * sequence. It then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Whalepoint : MonoBehaviour
{
    public GameObject Target;
    public bool isChange;
    public bool isDestroy;
    void Start()
    {
        Target = GameObject.FindGameObjectWithTag("Finish");
        isChange = true;
        isDestroy = false;
    }

    IEnumerator ChangeWhale()
    {
        // This is cleared before the first yield, which StartCoroutine runs immediately, so Update
        // cannot start a second copy on the next frame.
        isChange = false;
        // An exact color match picks mask 0, 1 or 2 for red, green or blue, and only these three
        // colors set isDestroy. Example: an outer radius of 2 drains in about 40 red ticks, adding
        // about 0.56 to the fill of mask 0.
        if (GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color == new Color(1, 0, 0, 1))
        {
            while (GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().pointLightOuterRadius > 0)
            {
                whale.instance.mask[0].GetComponent<Image>().fillAmount += 0.014f;
                GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().pointLightOuterRadius -= 0.05f;
                yield return new WaitForSeconds(0.01f);
            }
            isDestroy = true;
        }
        else if (GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color == new Color(0, 1, 0, 1))
        {
            while (GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().pointLightOuterRadius > 0)
            {
                whale.instance.mask[1].GetComponent<Image>().fillAmount += 0.014f;
                GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().pointLightOuterRadius -= 0.05f;
                yield return new WaitForSeconds(0.01f);
            }
            isDestroy = true;
        }
        else if (GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color == new Color(0, 0, 1, 1))
        {
            // Blue drains more slowly, 0.04 per tick, and fills 0.015 per tick, so the same radius
            // of 2 takes about 50 ticks and adds about 0.75.
            while (GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().pointLightOuterRadius > 0)
            {
                whale.instance.mask[2].GetComponent<Image>().fillAmount += 0.015f;
                GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().pointLightOuterRadius -= 0.04f;
                yield return new WaitForSeconds(0.01f);
            }
            isDestroy = true;
        }
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, Target.transform.position, Time.deltaTime * 12f);
        // Being within 0.5 units counts as arrived; the point keeps moving toward the target in
        // the meantime.
        if (Vector2.Distance(transform.position, Target.transform.position) <= 0.5f)
        {
            if(isChange)
            {
                StartCoroutine(ChangeWhale());
            }
            if(isDestroy)
            {
                // Game over needs all three color slots lit, as ColorPoint enables them; otherwise
                // this point is just destroyed.
                if(BallControl.instance.ColorPointList[0].GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().enabled &&
                        BallControl.instance.ColorPointList[1].GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().enabled &&
                        BallControl.instance.ColorPointList[2].GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().enabled)
                {
                    BallControl.instance.gameover = true;
                    whale.instance.shake = 0.5f;
                    whale.instance.isSound = true;
                    whale.instance.isShake = true;
                    whale.instance.transform.position = new Vector3(0, 10, 0);
                    whale.instance.spawn_voice();
                    BallControl.instance.endAudio.enabled = false;
                    whale.instance.spawn_endPoint();
                }
                Destroy(gameObject);
            }
        }
    }
}
