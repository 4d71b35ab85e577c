/*
 * Animates a dropped object in a parabolic hop from go's position to a random horizontal offset
 * while it grows from 0.2 to full scale. It can repeat with smaller bounces, then lands and
 * enables its BoxCollider, and it destroys itself after isTime seconds.
 */
using UnityEngine;

public class DropEnemy : MonoBehaviour
{
    public float isTime = 30;
    public GameObject go;
    float _a;
    float _b;
    public float jumpDuration = 0.3f;
    public float height = 0.8f;
    float _curTime = 0;
    Vector3 _homePos = Vector3.zero;
    Vector3 _tempPos = Vector3.zero;
    float str_x;
    float str_z;
    public int count = 0;
    void Start()
    {
        str_x = Random.Range(-8f, 8f);
        str_z = Random.Range(-8f, 8f);
        // Offsets whose squared length is under 2 are pushed 4 units on both axes so the drop does
        // not land on its source. Horizontal travel is the offset times jumpDuration, e.g. 8 × 0.3
        // = 2.4 units.
        if (str_z * str_z + str_x * str_x < 2f)
        {
            str_x += 4f;
            str_z += 4f;
        }
        this.gameObject.transform.localScale = Vector3.one * 0.2f;
        _homePos = go.transform.position;
        CalculateAAndB();
    }
    void CalculateAAndB()
    {
        // Height follows a·t² + b·t, which is 0 at t = 0 and at t = jumpDuration and peaks at
        // height midway; e.g. height 0.8 and duration 0.3 give a ≈ -35.6 and b ≈ 10.7.
        _a = -4 * height / Mathf.Pow(jumpDuration, 2);
        _b = _a * -1 * jumpDuration;
    }
    void FixedUpdate()
    {
        if (this.gameObject)
        {
            if (_curTime < jumpDuration)
            {
                _tempPos = _homePos + new Vector3(str_x * _curTime, _a * Mathf.Pow(_curTime, 2) + _b * _curTime, str_z * _curTime);
                this.gameObject.transform.position = _tempPos;
                this.gameObject.transform.localScale = (0.2f + 0.8f * _curTime / jumpDuration) * Vector3.one;
                _curTime += Time.fixedDeltaTime;
            }
            else
            {
                // Each remaining count restarts the hop from _homePos with half the height and
                // half the duration.
                if(count > 0)
                {
                    this.gameObject.transform.position = _homePos;
                    count--;
                    _curTime = 0;
                    height = 0.5f * height;
                    jumpDuration = 0.5f * jumpDuration;
                    CalculateAAndB();
                }
                else
                {
                    // Lands at the last horizontal point reached, at the source's height.
                    this.gameObject.transform.position = new Vector3(_tempPos.x, _homePos.y, _tempPos.z);
                    this.gameObject.transform.localScale = Vector3.one;
                    this.gameObject.transform.GetComponent<BoxCollider>().enabled = true;
                }
            }
        }
        if (isTime > 0)
        {
            isTime -= Time.fixedDeltaTime;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
