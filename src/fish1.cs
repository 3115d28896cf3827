/*
 * Moves the fish along its facing direction and starts it with one of six random sprite colours. A
 * Player contact while the fish is coloured passes that colour to BallControl's Ball_mask. The
 * same contact turns the fish white and speeds it up. Every frame a separate Light object is set
 * to the sprite colour. While BallControl reports isWhale without WhaleExist, the speed is forced
 * to 10.
 */
using UnityEngine;

public class fish1 : MonoBehaviour
{
    public float moveSpeed;
    private float MoveX, MoveY;
    public GameObject Light;
    void Start()
    {
        MoveX = Mathf.Cos(Mathf.Deg2Rad * this.transform.eulerAngles.z) * moveSpeed;
        MoveY = Mathf.Sin(Mathf.Deg2Rad * this.transform.eulerAngles.z) * moveSpeed;
        ChangeColor();
    }
    public void ChangeColor()
    {
        // Random.Range(0, 6) yields 0 to 5, so each of the six colours below can be picked.
        switch (Random.Range(0, 6)) // 6개의 색상
        {
            case 0: // 빨간색
                GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
                break;
            case 1: // 초록색
                GetComponent<SpriteRenderer>().color = new Color(0, 1, 0, 1);
                break;
            case 2: // 파란색
                GetComponent<SpriteRenderer>().color = new Color(0, 0, 1, 1);
                break;
            case 3: // 노란색
                GetComponent<SpriteRenderer>().color = new Color(1, 1, 0, 1);
                break;
            case 4: // 자홍색
                GetComponent<SpriteRenderer>().color = new Color(1, 0, 1, 1);
                break;
            case 5: // 청록색
                GetComponent<SpriteRenderer>().color = new Color(0, 1, 1, 1);
                break;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // White marks a fish whose colour was already taken. None of the six start colours is
            // white, so the first Player contact always passes and later contacts do nothing.
            if (GetComponent<SpriteRenderer>().color != new Color(1f, 1f, 1f, 1f))
            {
                BallControl.instance.GetComponent<AudioSource>().Play();
                // A full fillAmount of 1 together with the fish's colour recolours the ball mask
                // before the fish itself is whitened on the next line.
                BallControl.instance.Ball_mask.GetComponent<UnityEngine.UI.Image>().fillAmount = 1f;
                BallControl.instance.Ball_mask.GetComponent<UnityEngine.UI.Image>().color = GetComponent<SpriteRenderer>().color;
                GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                GetComponent<Animator>().SetBool("Fast", true);
                // The new speed takes effect on the next Update, which rebuilds the velocity from
                // moveSpeed.
                moveSpeed = 6f;
            }
           
        }
    }
    private void Update()
    {
        MoveX = Mathf.Cos(Mathf.Deg2Rad * this.transform.eulerAngles.z) * moveSpeed;
        MoveY = Mathf.Sin(Mathf.Deg2Rad * this.transform.eulerAngles.z) * moveSpeed;
        GetComponent<Rigidbody2D>().velocity = new Vector2(MoveX, MoveY);
        // The light copies the sprite every frame, so it turns white together with the fish after
        // a Player contact.
        Light.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = GetComponent<SpriteRenderer>().color;
    
        if(BallControl.instance.isWhale)//흡착상태
        {
            // This check runs every frame and overrides the speed of 6 set on contact for as long
            // as both flags hold.
            if(!BallControl.instance.WhaleExist)//고래가 없을때만 기존에 날아갔던 물고기가 다시 돌아옴
            moveSpeed = 10f;
        }
    }
}
