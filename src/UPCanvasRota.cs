/*
 * Makes a floating name-and-dialogue label face the main camera every frame and counts down its
 * lifetime, fading it over the last second and then destroying it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UPCanvasRota : MonoBehaviour
{
    /// <summary>
    /// Remaining lifetime in seconds; it starts at 2, and setting it again before it reaches zero
    /// restarts the countdown.
    /// </summary>
    [HideInInspector]
    public float isTime=2f;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void LateUpdate()
    {
        this.gameObject.transform.rotation = Camera.main.transform.rotation;
        if (isTime > 0)
        {
            isTime -= Time.deltaTime;
            // Checked before the 1.85 branch because any value below 1 also passes that test; at
            // isTime 0.5 the backgrounds get black with alpha 0.25 and the text white with alpha
            // 0.5.
            if (isTime<1)
            {
                Color isA = new Color(0, 0, 0, isTime / 2);
                Color isC = new Color(1, 1, 1,isTime);
                this.gameObject.transform.Find("NBack").GetComponent<Image>().color = isA;
                this.gameObject.transform.Find("DBack").GetComponent<Image>().color = isA;
                this.gameObject.transform.Find("NBack/NameShow").GetComponent<Text>().color = isC;
                this.gameObject.transform.Find("DBack/Dialogue").GetComponent<Text>().color = isC;
            }
            else if(isTime < 1.85f)
            {
                this.gameObject.transform.Find("NBack/NameShow").GetComponent<Text>().color = Color.white;
                this.gameObject.transform.Find("DBack/Dialogue").GetComponent<Text>().color = Color.white;
            }
        }
        else
        {
            Destroy(this.gameObject);
        }
        
        
    }
}
