/*
 * Spawns one Met001 vehicle as a child of this object and starts it through MetNpcGo.Init. It
 * checks every 60 seconds, and while isGo is true no new vehicle is created.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using Random = UnityEngine.Random;
using System.Net.WebSockets;
using Object = UnityEngine.Object;

public class MetNpc : MonoBehaviour
{
    public GameObject Met;
    public bool isGo;
    // Start is called before the first frame update
    void Start()
    {
        //初始化
        isGo = false;
        InvokeRepeating("Metnpcgo",1, 60.0f);
    }

    private void Metnpcgo()
    {
        // isGo is cleared by MetNpcGo.ToLev once the vehicle reaches its end point, which allows
        // the next spawn.
        if (!isGo)
        {
            Met = Instantiate(Resources.Load("Obj/StaticObj/Met001") as GameObject, gameObject.transform);
            Met.transform.localPosition = Vector3.zero;
            Met.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            Met.GetComponent<MetNpcGo>().Init();
            isGo = true;
        }
    }
}
