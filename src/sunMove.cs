/*
 * While isOperation is true, turns the object about its x axis 360/600 = 0.6 degrees per second,
 * one full turn per 600 s.
 */
using UnityEngine;

public class sunMove : MonoBehaviour
{
    public bool isOperation;
    //一天的秒数
    private float DayTime = 600f;

    void Update()
    {
        if (isOperation)
        {
            this.gameObject.transform.Rotate(360 / DayTime * Time.deltaTime, 0, 0);
        }
    }
}
