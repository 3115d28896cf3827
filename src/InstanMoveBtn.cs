/*
 * Provides an on-screen joystick. Pressing on this object spawns a MoveBtn under the canvas at the
 * mouse position, and releasing destroys it; MoveBtn reads Ball and FirstPos through the static
 * instance. end_Image fades EndImage in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InstanMoveBtn : MonoBehaviour
{
    public static InstanMoveBtn instance;
    public GameObject MoveBtn;
    private GameObject movebtn;
    public Transform FirstPos;
    public SpriteRenderer EndImage;

    public GameObject Ball;
    public Transform canvas;
    private void Awake()
    {
        instance = this;
    }

    private void OnMouseDown()
    {

        movebtn = Instantiate(MoveBtn, Input.mousePosition, Quaternion.identity);
        movebtn.transform.SetParent(canvas);
    }
    private void OnMouseUp()
    {
        Destroy(movebtn);
    }

    public void end_Image()
    {
        StartCoroutine(End_Image());
    }
    /// <summary>
    /// Adds 0.05 alpha every 0.2 s, so starting from 0 the image is opaque after 20 steps, about 4
    /// s.
    /// </summary>
    IEnumerator End_Image()
    {
        while(EndImage.color.a<1)
        {
            EndImage.color += new Color(0, 0, 0, 0.05f);
            yield return new WaitForSeconds(0.2f);
        }
    }
}
