/*
 * Shakes a camera by jittering its viewport rectangle vertically for one second after any caller
 * sets the static flag through shakeCamera. Update counts that second down and re-rolls the
 * viewport's y offset about every 1/fps seconds. When time runs out it restores the full-screen
 * rect and resets the timers for the next shake.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour
{

    /// <summary>
    /// Static, so one call starts the shake on every instance; a call during a running shake does
    /// not restart the second.
    /// </summary>
    public static bool isshakeCamera = false;
    float shakeTime;
    float frameTime;
    public Camera cam;
    private float fps = 60.0f;             //画面更新帧率  

    private float shakeDelta = 0.005f;     //震动幅度  

    // Use this for initialization  
    void Start()
    {
        //连续震动时间  
        shakeTime = 1;

        //画面更新帧率  
        fps = 60.0f;

        //抖动设置 震动每一次的时间  
        frameTime = 0.03f;

        //震动的幅度  
        shakeDelta = 0.005f;
    }

    // Update is called once per frame  
    void Update()
    {
        if (isshakeCamera && shakeTime > 0)
        {
            shakeTime -= Time.deltaTime;
            if (shakeTime <= 0)
            {
                //震动停止 复位原始相机位置  
                cam.rect = new Rect(0f, 0f, 1f, 1f);
                isshakeCamera = false;
                shakeTime = 1;

                //画面更新帧率  
                fps = 60.0f;

                //抖动设置 震动每一次的时间  
                frameTime = 0.03f;

                //震动的幅度  
                shakeDelta = 0.005f;
            }
            else
            {
                //两帧中间停顿。  
                frameTime += Time.deltaTime;
                //控制抖动频率  
                if (frameTime > 1.0 / fps)
                {
                    frameTime = 0;
                    // The offset is random within ±shakeDelta of the viewport height, so 0.005
                    // moves it by at most half a percent.
                    cam.rect = new Rect(0f, shakeDelta * (-1.0f + 2.0f * Random.value), 1f, 1f);
                }



            }
        }

    }

    public static void shakeCamera()
    {
        isshakeCamera = true;
    }

}
