using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawnner : MonoBehaviour
{
    public GameObject point;

    void Start()
    {
        StartCoroutine(Point());
    }

    IEnumerator Point()
    {
        while (true)
        {
            Instantiate(point, transform.position, transform.rotation);

            yield return new WaitForSeconds(0.25f);
        }
    }

    private void OnMouseUp()
    {
        LevelLoader.instance.Loadgame = true;
    }

    void Update()
    {
        // Any key pressed, or a click on this object, starts loading the Game scene.
        if(Input.anyKeyDown)
        {
            LevelLoader.instance.Loadgame = true;
        }
    }
}
