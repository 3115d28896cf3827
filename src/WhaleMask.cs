/*
 * Copies the Whale Image's sprite every frame so this mask matches it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WhaleMask : MonoBehaviour
{
    public GameObject Whale;
    void Start()
    {
        
    }

    void Update()
    {
        GetComponent<Image>().sprite = Whale.GetComponent<Image>().sprite;
    }
}
