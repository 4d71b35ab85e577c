/*
 * Once isOut is true, counts isTime down by frame time and destroys this GameObject when it
 * reaches zero.
 */
using UnityEngine;

public class ResOut : MonoBehaviour
{
    public float isTime = 5f;
    public bool isOut;
    void Start()
    {

    }

    void Update()
    {
        if (isOut)
        {
            if (isTime > 0)
            {
                isTime -= Time.deltaTime;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    private void Out()
    {
        isOut = true;
    }
}
