/*
 * Turns the spawned joystick into ball movement. The knob follows the mouse within 100 pixels of
 * its start position, and that offset becomes the ball's Rigidbody2D velocity.
 */
using UnityEngine;

public class MoveBtn : MonoBehaviour
{
    public Transform Btn;
    void Start()
    {
        InstanMoveBtn.instance.FirstPos = transform;
    }

    void Update()
    {
        Btn.position = Input.mousePosition;
        // Example: a mouse 250 px to the right clamps the knob to 100 px right, which gives a
        // velocity of (100, 0).
        if (Vector2.Distance(Btn.position, InstanMoveBtn.instance.FirstPos.position) >= 100)
        {
            Vector3 vec = (Btn.position - InstanMoveBtn.instance.FirstPos.position).normalized * 100;
            Btn.position = InstanMoveBtn.instance.FirstPos.position + vec;
        }
        InstanMoveBtn.instance.Ball.GetComponent<Rigidbody2D>().velocity = Btn.position - InstanMoveBtn.instance.FirstPos.position;

        if (Btn.position.x > InstanMoveBtn.instance.FirstPos.position.x)
        {
            InstanMoveBtn.instance.Ball.transform.localScale = new Vector3(1, 1, 1);
        }
        else if(Btn.position.x < InstanMoveBtn.instance.FirstPos.position.x)
        {
            InstanMoveBtn.instance.Ball.transform.localScale = new Vector3(-1, 1, 1);
        }

    }
}
