/*
 * Controls a boss that patrols horizontally and turns around at x = -25 and x = 25. Once it
 * reaches x ≤ 11 (while the game is not over), it shakes the camera for a timed period. During the
 * shake, isVoice is true, so the SpawnVoice loop plays a sound and spawns child Voice objects
 * while setting BallControl.isWhale. When the timer runs out, it resets those flags, restores the
 * camera and spawns a WhalePoint at each lit colour point. spawn_endPoint separately releases a
 * burst of endpoint objects and then slows the whale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class whale : MonoBehaviour
{
    public static whale instance;
    public float moveSpeed;
    public float shake = 0.5f;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1f;
    public bool isShake;
    public Transform camTransform;
    public GameObject Voice;
    public GameObject endpoint;
    private GameObject voice;
    private Vector3 originalPos;
    public bool isVoice;
    public bool isSound;
    public GameObject[] mask; // 마젠타 등장직전 효과

    private void Awake()
    {
        // The last whale to run Awake becomes the shared instance.
        instance = this;   
    }
    // Start is called before the first frame update
    void Start()
    {
        camTransform = GameObject.FindGameObjectWithTag("MainCamera").transform;
        // The camera is always restored to this fixed position, not to wherever it started.
        originalPos = new Vector3(0, 8.55f, -100f);
        isSound = true;
        // Each call to spawn_voice starts another copy of this endless loop, so the copies run
        // side by side.
        StartCoroutine(SpawnVoice());
    }
    public void spawn_voice()
    {
        StartCoroutine(SpawnVoice());
    }
    public void spawn_endPoint()
    {
        StartCoroutine(Spawn_endPoint());
    }
    IEnumerator Spawn_endPoint()
    {
        // The bound is inclusive, so the loop spawns 121 endpoints about 0.1 s apart, roughly 12
        // seconds in all.
        for (int i = 0; i <= 120; i++)
        {
            Instantiate(endpoint, transform.position, Quaternion.Euler(0,0,Random.Range(0f,360f)));
            yield return new WaitForSeconds(0.1f);
        }

        moveSpeed = 0.5f;
        InstanMoveBtn.instance.end_Image();
    }
    IEnumerator SpawnVoice()
    {
        while (true)
        {
            if (isVoice)
            {
                if (isSound)
                {
                    GetComponent<AudioSource>().Play();
                    // Clearing isSound means the clip plays once for each time isSound is set to
                    // true.
                    isSound = false;
                }
                voice = Instantiate(Voice, transform.position, Quaternion.identity);
                voice.transform.SetParent(gameObject.transform);//보스의 transform을 따라가게
                yield return new WaitForSeconds(0.1f);
                // isWhale is set after the wait, so it takes whatever isVoice holds at that
                // moment. When isVoice is true, a voice appears about every 0.15 s.
                BallControl.instance.isWhale = isVoice;//보스가 보이스 생성
            }
            yield return new WaitForSeconds(0.05f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isShake)
        {
            if (shake > 0)
            {
                // insideUnitSphere offsets every axis, including z, by up to shakeAmount (0.7)
                // around the fixed position.
                camTransform.position = originalPos + Random.insideUnitSphere * shakeAmount;
                // With shake 0.5 and decreaseFactor 1, the shake lasts about half a second.
                shake -= Time.deltaTime * decreaseFactor;
                isVoice = true;
            }
            else
            {
                isVoice = false;
                BallControl.instance.isWhale = false;
                BallControl.instance.WhaleExist = true;
                // Keeping shake at exactly 0 is what lets the check below cancel any new shake at
                // once.
                shake = 0;
                isShake = false;
                BallControl.instance.endAudio.Play();
                camTransform.localPosition = originalPos;
                // Only indices 0–2 are read, so ColorPointList needs at least three entries.
                for (int a = 0; a < 3; a++)
                {
                    if (BallControl.instance.ColorPointList[a].GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().enabled && !BallControl.instance.gameover)
                    {
                        GameObject whalepoint = Instantiate(BallControl.instance.WhalePoint, BallControl.instance.ColorPointList[a].transform.position, Quaternion.identity);
                        whalepoint.GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color = BallControl.instance.ColorPointList[a].GetComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>().color;
                    }
                }
            }
        }
        if (!isShake)
        {
            // Translate works in local space, so after the 180° turn Vector2.left moves the whale
            // right in world space.
            transform.Translate(Vector2.left * Time.deltaTime * moveSpeed);
            // rotation.y is the quaternion component, not an angle: it is 0 at Euler(0,0,0) and 1
            // at Euler(0,180,0).
            if (transform.position.x < -25 && transform.rotation.y == 0)
            {
                transform.rotation = Quaternion.Euler(0, 180, 0);
            }
            else if (transform.position.x > 25 && transform.rotation.y > 0)
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);

            }
        }
        if (transform.position.x <= 11 && !BallControl.instance.gameover)
        {
            isShake = true;
            // After the first shake, shake stays 0, so while x ≤ 11 isShake is raised and dropped
            // in the same frame and no new shake starts.
            if (shake == 0)
            {
                isShake = false;
            }
        }
        // Forcing z to 0 every frame keeps the whale on the 2D plane.
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
    }

    
}
