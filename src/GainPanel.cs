/*
 * Drifts a popup left while fading its Bg image, then destroys it once isTime reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class GainPanel : MonoBehaviour
{
    public float isTime = 1.2f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isTime > 0)
        {
            // Alpha stays 0.4 until 0.8 s remain, then becomes isTime/2, e.g. 0.2 at 0.4 s.
            if (isTime < 0.8f)
            {
                Color color = new Color(0/255f, 0 / 255f, 0 / 255f, isTime / 2);
                this.gameObject.transform.Find("Bg").GetComponent<Image>().color = color;
            }
            else
            {
                this.gameObject.transform.Find("Bg").GetComponent<Image>().color = new Color(0 / 255f, 0 / 255f, 0 / 255f, 0.4f);
            }
          
            // Each frame moves left by isTime*5 units, e.g. 6 at the start, shrinking as time runs
            // out.
            this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x-isTime*5, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
            isTime -= Time.deltaTime;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
   
}
