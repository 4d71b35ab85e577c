/*
 * Moves a Rigidbody back and forth along x between points 10 units left and right of its start, at
 * 0.5 units per second; Fx holds the current direction and flips once x passes an end point.
 */
using UnityEngine;

public class FuYunMove : MonoBehaviour
{
    //飞机跳动坐标
    //左
    Vector3 Op;
    //右
    Vector3 End;
    //飞机速度
    float Speed;
    Rigidbody mmRigidbody;
    //运动方向
    bool Fx;
    // Use this for initialization
    void Start()
    {
        // Both end points are fixed once from the start position, so the range does not follow the
        // object later.
        Op = new Vector3(this.gameObject.transform.position.x - 10, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
        End = new Vector3(this.gameObject.transform.position.x + 10, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
        Speed = 0.5f;
        mmRigidbody = this.gameObject.GetComponent<Rigidbody>();
        Fx = true;
    }

    void FixedUpdate()
    {
        if (Fx)
        {
            //终点-当前 等于飞行目标单位向量
            Vector3 dir = (End - this.gameObject.transform.position).normalized;
            mmRigidbody.MovePosition(mmRigidbody.position + dir * Speed * Time.fixedDeltaTime);
            // The flip needs x strictly past End; each step is Speed * fixedDeltaTime, e.g. 0.5 *
            // 0.02 = 0.01 units with a 0.02 s fixed step.
            if (this.gameObject.transform.position.x > End.x)
            {
                Fx = false;
            }
        }
        else
        {
            Vector3 dir = (Op - this.gameObject.transform.position).normalized;
            mmRigidbody.MovePosition(mmRigidbody.position + dir * Speed * Time.fixedDeltaTime);
            if (this.gameObject.transform.position.x < Op.x)
            {
                Fx = true;
            }
        }

    }

    
}
