using UnityEngine;

public class EffOver : MonoBehaviour
{
    private float OverTime;
    // Start is called before the first frame update
    void Start()
    {
        OverTime = 1.5f;
    }

    // Update is called once per frame
    void Update()
    {
        if(OverTime < 0)
        {
            Destroy(this.gameObject);
        }
        else
        {
            OverTime -= Time.deltaTime;
        }
    }
}
