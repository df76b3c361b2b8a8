/*
 * Plays a looping sprite flipbook from spriteZhen on this object's SpriteRenderer at fcp frames
 * per second. It can destroy itself after limitTime.
 */
using UnityEngine;

public class ZhenDonghua : MonoBehaviour
{

    public float timer;
    public SpriteRenderer rDonghua;
    public Sprite[] spriteZhen;

    public bool donghua = true;
    public int fcp = 10;
    public bool isTimeLimit;
    public float limitTime = 1;
    public bool isAddLevelTime;
    void Start()
    {
        rDonghua = gameObject.GetComponent<SpriteRenderer>();

        if (isAddLevelTime)
        {
            if (G_V_C.equiment1Lv <= 4)
            {
                // With isAddLevelTime, limitTime scales by 0.5 + 0.5 × equiment1Lv up to level 4,
                // so level 3 gives ×2. Above level 4 it scales by 3.
                limitTime = limitTime * (0.5f + 0.5f * G_V_C.equiment1Lv);
            }
            else
            {
                limitTime = limitTime * 3f;
            }
        }
    }

    public void SetFcp(int n)
    {
        fcp = n;
    }
    void Update()
    {
        if (donghua)
        {
            timer = timer + Time.deltaTime;

            // For example, fcp 10 and timer 0.35 give frame 3, then the modulo wraps it onto the
            // sprite list.
            int frame = (int)(timer / (1.0f / fcp));

            int frameIndex = frame % spriteZhen.Length;
            rDonghua.sprite = spriteZhen[frameIndex];
        }
        // timer advances only while donghua is true, so with it off the time limit never fires.
        if (isTimeLimit && timer >= limitTime)
        {
            Destroy(gameObject);
        }


    }

}
