/*
 * Moves this object along the direction it faces at moveSpeed and gives its Light2D one of six
 * random colours at start. It destroys itself 8 seconds after spawning. When its trigger touches
 * an object tagged Fish, Player or backGround, it copies its light colour onto that object. Update
 * recomputes the velocity every frame, so any rotation applied later changes its path.
 */
using UnityEngine;

public class endPoint : MonoBehaviour
{
    public float moveSpeed;
    private float MoveX, MoveY;
    void Start()
    {
        // The z angle gives the heading: at 90° with moveSpeed 2, MoveX = cos 90°·2 ≈ 0 and MoveY
        // = 2, so the object moves straight up.
        MoveX = Mathf.Cos(Mathf.Deg2Rad * this.transform.eulerAngles.z) * moveSpeed;
        MoveY = Mathf.Sin(Mathf.Deg2Rad * this.transform.eulerAngles.z) * moveSpeed;
        // The 8-second destroy is scheduled here, so the object is removed whether or not it ever
        // hits anything.
        Destroy(gameObject, 8f);
        ChangeColor();
    }

    public void ChangeColor()
    {
        // The integer Random.Range excludes its upper bound, so it returns 0 to 5 and every case
        // below can be chosen.
        switch (Random.Range(0, 6)) // 6개의 색상
        {
            case 0: // 빨간색
                this.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = new Color(1, 0, 0, 1);
                break;
            case 1: // 초록색
                this.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = new Color(0, 1, 0, 1);
                break;
            case 2: // 파란색
                this.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = new Color(0, 0, 1, 1);
                break;
            case 3: // 노란색
                this.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = new Color(1, 1, 0, 1);
                break;
            case 4: // 자홍색
                this.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = new Color(1, 0, 1, 1);
                break;
            case 5: // 청록색
                this.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = new Color(0, 1, 1, 1);
                break;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Fish")
        {
            // Fish-tagged objects are painted through a UI Image, while Player and backGround
            // objects are painted through a SpriteRenderer, so each tag needs that component.
            collision.gameObject.GetComponent<UnityEngine.UI.Image>().color = GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color; 
        }

        if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "backGround")
            collision.gameObject.GetComponent<SpriteRenderer>().color = GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color; 
    }
    private void Update()
    {
        MoveX = Mathf.Cos(Mathf.Deg2Rad * this.transform.eulerAngles.z) * moveSpeed;
        MoveY = Mathf.Sin(Mathf.Deg2Rad * this.transform.eulerAngles.z) * moveSpeed;
        GetComponent<Rigidbody2D>().velocity = new Vector2(MoveX, MoveY);
    }
}
