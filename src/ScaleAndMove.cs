/*
 * Moves this object each LateUpdate in one of two modes. With istrue set, it travels at constant
 * speed toward destination and turns toward Rotdestination until isPlot and RotisPlot clear.
 * Otherwise touches drive it: one finger pans across the ground at a locked height, taking the
 * camera's yaw into account, and two fingers pinch distance between 20 and 60. Start records the
 * main camera's pose, and BackRS restores it.
 */
using UnityEngine;
public class ScaleAndMove : MonoBehaviour
{
    /// <summary>
    /// isRayHit counts a hit only when the collider carries this tag.
    /// </summary>
    private string tag = "BeiJiChuan";
    private Vector2 m_screenpos1;
    private Vector2 m_screenpos2;
    private Vector3 oldPosition;
    /// <summary>
    /// Anchor for panning. Each Moved frame places the object at this point, offset by the whole
    /// drag since m_screenpos1, instead of adding per-frame deltas.
    /// </summary>
    private Vector3 endPosition;
    private Quaternion oldrotation;

    /// <summary>
    /// True selects the scripted move and turn in LateUpdate; false hands control to touch
    /// gestures.
    /// </summary>
    public bool istrue;
    public Transform bolltransform;
    public Vector3 offset;
    public float distance = 45;
    public float speedTwo = 5;
    private Vector2 oldPosition1;
    private Vector2 oldPosition2;

    public LayerMask layerMask;
    /// <summary>
    /// Starting height; touch mode forces y back to it on every frame with a touch.
    /// </summary>
    public float cameray;
    void Start()
    {
        // Values are read from the main camera, not from this object, and serve as BackRS's pose,
        // the locked height and the first pan anchor.
        oldPosition = Camera.main.transform.position;
        oldrotation = Camera.main.transform.rotation;
        cameray = Camera.main.transform.position.y;
        endPosition = Camera.main.transform.position;
        distance = 45;
    }

    /// <summary>
    /// 摄像机旋转模式
    /// </summary>
    public void camerarotate(Transform target)
    {
        // Each call orbits about world up by speedTwo times frame time, so calling it every frame
        // turns speedTwo degrees per second.
        transform.RotateAround(target.position, Vector3.up, speedTwo * Time.deltaTime);
        float xx = Input.GetAxis("Mouse X");
        // Mouse Y is negated, so moving the mouse up gives a negative yy.
        float yy = -Input.GetAxis("Mouse Y");
        if (Input.GetKey(KeyCode.Keypad4))
        {
            transform.Translate(Vector3.left * (xx * 15f) * Time.deltaTime);
            transform.Translate(Vector3.up * (yy * 15f) * Time.deltaTime);
        }

        // Holding Keypad3 orbits by the mouse deltas: horizontally about world up, vertically
        // about this object's own right axis.
        if (Input.GetKey(KeyCode.Keypad3))
        {
            transform.RotateAround(target.transform.position, Vector3.up, xx * 5f);
            transform.RotateAround(target.transform.position, transform.right, yy * 5f);
        }

    }

    public bool istest;
    public float speedplot;
    public Vector3 destination;
    public float Rotspeedplot;
    public Vector3 Rotdestination;
    private void LateUpdate()
    {
        if (istrue)
        {
            if (isPlot)
            {
                //匀速移动方式
                Vector3 dis = destination - gameObject.transform.position;
                // Normalizing makes the speed independent of how far away destination is. With
                // speedplot 10 at 60 frames per second, each step is about 0.17 units.
                dis = dis.normalized;
                transform.Translate(dis * Time.deltaTime * speedplot, Space.World);
                if (Vector3.Distance(gameObject.transform.position, destination) < 0.1f)
                {
                    isPlot = false;
                }
            }
            if (RotisPlot)
            {
                // Turns at most Rotspeedplot degrees per frame, not scaled by frame time, toward
                // Rotdestination read as Euler angles. RotisPlot clears once the rotation equals it.
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(Rotdestination.x, Rotdestination.y, Rotdestination.z), Rotspeedplot);
                if (gameObject.transform.rotation == Quaternion.Euler(Rotdestination.x, Rotdestination.y, Rotdestination.z))
                {
                    RotisPlot = false;
                }
            }
        }
        else
        {
            //锁定镜头高度
            if (Input.touchCount <= 0)
                return;
            // Height is re-locked before any gesture is handled, so even a pinch frame restores y
            // to cameray.
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, cameray, gameObject.transform.position.z);
            if (Input.touchCount == 1)
            {
                // Began stores where the finger started; Moved then measures the whole drag from
                // that point.
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    m_screenpos1 = Input.touches[0].position;
                }
                else if (Input.touches[0].phase == TouchPhase.Moved)
                {
                    //手指在屏幕上移动，移动向量=当前点-开始点（移动的距离）
                    float sqrtPerspecitve1 = Input.touches[0].position.x - m_screenpos1.x;
                    float sqrtPerspecitveTwo1 = Input.touches[0].position.y - m_screenpos1.y;
                    // The drag (dx, dy) is turned by the camera's yaw and scaled at 120 pixels per
                    // unit. At yaw 0, two and three are 0, so x becomes endPosition.x - dx/120 and
                    // z becomes endPosition.z - dy/120; a 120-pixel drag right moves one unit
                    // toward -x.
                    float one = Mathf.Cos(Camera.main.transform.eulerAngles.y * Mathf.Deg2Rad) * sqrtPerspecitve1;
                    float two = Mathf.Sin(Camera.main.transform.eulerAngles.y * Mathf.Deg2Rad) * sqrtPerspecitve1;
                    float three = Mathf.Sin(Camera.main.transform.eulerAngles.y * Mathf.Deg2Rad) * sqrtPerspecitveTwo1;
                    float four = Mathf.Cos(Camera.main.transform.eulerAngles.y * Mathf.Deg2Rad) * sqrtPerspecitveTwo1;
                    transform.position = new Vector3(endPosition.x - one / 120 - three / 120, endPosition.y, endPosition.z - four / 120 + two / 120);
                }
                else if (Input.touches[0].phase == TouchPhase.Stationary)
                {
                    // A pause rebases both the start point and the anchor, so a drag that resumes
                    // counts only from where the finger rested.
                    m_screenpos1 = Input.touches[0].position;
                    endPosition = transform.position;

                }
                else if (Input.touches[0].phase == TouchPhase.Ended)
                {
                    // Commits the pan so the next touch continues from here.
                    endPosition = transform.position;
                }
            }
            else if (Input.touchCount > 1)
            {
                // Pinch frames are handled only while neither finger is stationary; a frame with
                // one finger resting is skipped entirely.
                if (Input.touches[0].phase != TouchPhase.Stationary && Input.touches[1].phase != TouchPhase.Stationary)
                {
                    // When either finger has just landed, the baseline pair resets to the current
                    // points, so the first comparison does not use positions from an earlier
                    // gesture.
                    if (Input.touches[0].phase == TouchPhase.Began || Input.touches[1].phase == TouchPhase.Began)
                    {
                        m_screenpos1 = Input.touches[0].position;
                        m_screenpos2 = Input.touches[1].position;
                        oldPosition1 = Input.touches[0].position;
                        oldPosition2 = Input.touches[1].position;
                    }

                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        if (Input.GetTouch(1).phase == TouchPhase.Moved)
                        {
                            Vector2 newPostion1 = Input.GetTouch(0).position;
                            Vector2 newPosition2 = Input.GetTouch(1).position;
                            //判断是方法，判断放大还是缩小
                            if (isEnlarge(oldPosition1, oldPosition2, newPostion1, newPosition2))
                            {
                                // Zoom runs at 45 units per second no matter how far the fingers
                                // moved, clamped to 20..60. At 60 frames per second, spreading
                                // lowers distance by 0.75 per frame and takes it from 45 to 20 in
                                // about 33 frames.
                                distance -= 45 * Time.deltaTime;
                                if (distance <= 20)
                                    distance = 20;
                            }
                            else
                            {
                                distance += 45 * Time.deltaTime;
                                if (distance >= 60)
                                    distance = 60;
                            }
                            // The new pair becomes the baseline, so each frame compares with the
                            // previous frame, not with the start of the gesture.
                            oldPosition1 = newPostion1;
                            oldPosition2 = newPosition2;
                        }
                    }

                    if (Input.GetTouch(0).phase == TouchPhase.Ended)//触碰结束
                    {
                        if (Input.GetTouch(1).phase == TouchPhase.Ended)
                        {
                            m_screenpos1 = Input.touches[0].position;
                            m_screenpos2 = Input.touches[1].position;
                        }
                    }
                    // When one finger lifts, the pan start moves to the other finger, so a
                    // remaining finger that keeps moving pans from where it is. If both end
                    // together, the last check leaves finger 0's position.
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        m_screenpos1 = Input.touches[1].position;
                    }
                    if (Input.GetTouch(1).phase == TouchPhase.Ended)
                    {
                        m_screenpos1 = Input.touches[0].position;
                    }
                }
            }
        }

    }

    /// <summary>
    /// 判断是放大还是缩小
    /// </summary>
    /// <param name="oP1">之前的p1点</param>
    /// <param name="oP2">之前的p2点</param>
    /// <param name="nP1">现在的p1点</param>
    /// <param name="nP2">现在的p2点</param>
    /// <returns>true代表放大，false代表缩小</returns>
    private bool isEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2)
    {
        //函数传入上一次触摸两点的位置，与本次触摸两点的位置计算出用户的手势
        float leng1 = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
        float leng2 = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
        if (leng1 < leng2)
        {
            //放大手势
            return true;
        }
        else
        {
            //缩小手势
            return false;
        }
    }

    private bool isRayHit(Vector3 mousePosition)
    {
        bool isHit = false;
        // The ray runs from the main camera through the screen point and is limited to 500 units
        // and to layerMask. Only the first hit's tag decides the result.
        Ray ray = Camera.main.ScreenPointToRay(mousePosition);
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo, 500, layerMask))
        {
            print("碰到层：" + isHit);
            if (hitInfo.collider.transform.tag == tag)
                isHit = true;
        }
        print("碰到点：" + isHit);
        return isHit;
    }

    public void BackRS()//切换时重置摄像机坐标和角度
    {
        // Only the pose is restored; endPosition keeps its last value, so the next pan still
        // offsets from that anchor.
        gameObject.transform.position = oldPosition;
        gameObject.transform.rotation = oldrotation;
    }


    /// <summary>
    /// 双手触点
    /// </summary>
    /// <returns></returns>
    public static bool moveMultiTouch()
    {
        // Reads touches 0 and 1, so it assumes at least two touches are down.
        if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
        {
            return true;
        }
        else
            return false;
    }
    private Vector2 startFingerPos;
    private bool startPosFlag;
    private Vector2 mowFingerPos;
    private float xMoveDistabce;
    private float yMobeDistabce;
    private int backValue = 0;

    //移动到指定点
    //设置标记是否开始移动
    public bool isPlot;

    //设置标记是否开始旋转
    public bool RotisPlot;

    /// <summary>
    /// 控制三维游戏中左滑右滑转动轮盘
    /// </summary>
    /// <returns></returns>
    private int judueFinger()
    {
        // Classifies finger 0's swipe from its recorded start: the result is horizontal when x
        // travel exceeds y travel, otherwise vertical. Right gives -1, left 1, up 1 and down -1.
        // For example, start (100,100) and now (160,120) give x travel 60 against 20, with
        // positive dx, so the result is -1.
        if (Input.GetTouch(0).phase == TouchPhase.Began && startPosFlag == true)
        {
            Debug.Log("开始触摸");
            startFingerPos = Input.GetTouch(0).position;
            startPosFlag = false;
        }

        if (Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            Debug.Log("释放触摸");
            startPosFlag = true;
        }

        mowFingerPos = Input.GetTouch(0).position;
        xMoveDistabce = Mathf.Abs(mowFingerPos.x - startFingerPos.x);
        yMobeDistabce = Mathf.Abs(mowFingerPos.y - startFingerPos.y);
        // With equal travel the vertical branch is taken, and a zero vertical offset returns -1.
        if (xMoveDistabce > yMobeDistabce)
        {
            if (mowFingerPos.x - startFingerPos.x > 0)
            {
                Debug.Log("沿着x轴负方向移动");
                backValue = -1;
            }
            else
            {
                Debug.Log("沿着x轴正方向移动");
                backValue = 1;
            }
        }
        else
        {
            if (mowFingerPos.y - startFingerPos.y > 0)
            {
                Debug.Log("沿着y轴正方向移动");
                backValue = 1;
            }
            else
            {
                Debug.Log("沿着y轴负防线移动");
                backValue = -1;
            }
        }

        return backValue;
    }
}
