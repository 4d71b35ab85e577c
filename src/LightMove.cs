using UnityEngine;

public class LightMove : MonoBehaviour
{
    //昼夜循环开关
    public bool iskai = true;
    //一天的秒数
    private float DayTime = 600f;
    private float NowTime;

    /// <summary>
    /// Starts the day again at noon.
    /// </summary>
    public void Init()
    {
        NowTime = 0;
    }

    void Update()
    {
        if (iskai)
        {
            NowTime += Time.deltaTime;
            //1.6 at noon, 0 at midnight: the two ends SetPanelCtrl.LightSlider sets by hand
            this.gameObject.GetComponent<Light>().intensity = 0.8f + 0.8f * Mathf.Cos(NowTime / DayTime * 2 * Mathf.PI);
        }
    }
}
