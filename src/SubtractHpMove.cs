/*
 * Floats its object upward at 1.5 units per second and destroys it after one second, so it rises
 * about 1.5 units.
 */
using UnityEngine;

public class SubtractHpMove : MonoBehaviour
{
    //seconds before the number goes
    private float OverTime = 1f;
    //rise speed
    private float Speed = 1.5f;

    void Update()
    {
        this.gameObject.transform.position += Vector3.up * Speed * Time.deltaTime;
        OverTime -= Time.deltaTime;
        if (OverTime <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
