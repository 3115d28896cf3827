using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fish_Mask : MonoBehaviour
{
    public float color_speed; //fillamount speed
    public GameObject Fish; // boss fish 구별용
    
        // Start is called before the first frame update
        void Start()
    {
        GetComponent<UnityEngine.UI.Image>().color = BallControl.instance.mask_color;
        GetComponent<UnityEngine.UI.Image>().fillAmount = 0f;
        StartCoroutine(mask());
    }

    IEnumerator mask()
    {

        // Runs only while isfishcoll stays true; once it is false the loop ends and the fill
        // freezes.
        while (BallControl.instance.isfishcoll)
        {
           
            // Every 0.1 seconds this mask gains 0.01 times color_speed and the gauge loses 0.02,
            // so a full gauge empties in about five seconds.
            GetComponent<UnityEngine.UI.Image>().fillAmount += 0.01f *color_speed;//마스크 차오르게
            BallControl.instance.Ball_mask.GetComponent<UnityEngine.UI.Image>().fillAmount -= 0.02f;//볼마스크 점점 사라지게
            yield return new WaitForSeconds(0.1f);
            // fillAmount is clamped at 0, so the exact comparison is reached once the gauge
            // drains.
            if (BallControl.instance.Ball_mask.GetComponent<UnityEngine.UI.Image>().fillAmount == 0)//마젠타 fillAmount가 0이 되면 하얀색으로
            {
                BallControl.instance.Ball_mask.GetComponent<UnityEngine.UI.Image>().color = new Color(1f,1f,1f,1f);
            }

          
        }
        
    }
    private void FixedUpdate()
    {
        // Destroys the mask when the boss fish it tracks is gone.
        if (Fish == null) //보스가 없어지면 자동으로 파괴
        {
            Destroy(gameObject);
        }
    }
    private void Update()
    {
        if(Fish != null)
        {
            GetComponent<UnityEngine.UI.Image>().sprite = Fish.GetComponent<UnityEngine.UI.Image>().sprite; // 보스 물고기 따라다니고
        }
       
    }
   
}
