/*
 * Drops an object from go's position plus offset p under gravity _g with a random horizontal
 * drift. When it falls within 0.2 units of the home height it snaps to that height and enables its
 * BoxCollider, and it destroys itself after isTime seconds.
 */
using UnityEngine;

public class DropNpcH : MonoBehaviour
{
    public float isTime = 30;
    public GameObject go;
    public Vector3 p = Vector3.zero;
    float _g = 28;
    public float jumpDuration = 1;
    public float height = 0.8f;
    float _curTime = 0;
    Vector3 _homePos = Vector3.zero;
    Vector3 _tempPos = Vector3.zero;
    public bool isDown = true;
    Vector3 _openPos = Vector3.zero;
    float str_x;
    float str_z;
    // Start is called before the first frame update
    void Start()
    {
        str_x = Random.Range(-2f, 2f);
        str_z = Random.Range(-2f, 2f);
        _homePos = go.transform.position;
        _openPos = new Vector3(_homePos.x + p.x, _homePos.y + p.y, _homePos.z + p.z);
        this.gameObject.transform.position = _openPos;
        // Fall time from rest, sqrt(2y / g), computed from the world y of the start point; e.g. y
        // 7 gives sqrt(0.5), about 0.71 s.
        jumpDuration = Mathf.Pow(2 * _openPos.y / _g, 0.5f);
    }

    void FixedUpdate()
    {
        if (this.isDown)
        {
            // Falling stops 0.2 above home height, and the next step snaps the object down to that
            // height.
            if (_homePos.y + 0.2f < this.gameObject.transform.position.y)
            {
                // Free fall: y drops by ½·g·t² from the start height while x and z drift linearly.
                _tempPos = _openPos + new Vector3(str_x * _curTime,  - 0.5f * _g * Mathf.Pow(_curTime, 2), str_z * _curTime);
                this.gameObject.transform.position = _tempPos;
                _curTime += Time.fixedDeltaTime;
            }
            else
            {
                this.gameObject.transform.position = new Vector3(_tempPos.x, _homePos.y, _tempPos.z);
                this.gameObject.transform.GetComponent<BoxCollider>().enabled = true;
                this.isDown = false;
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
