/*
 * Plays a timed beam: kaihuoGameObj is on from the start and fasheGameObj from one second on.
 * After shootTime more seconds, fasheGameObj is switched off and the object is destroyed 0.2 s
 * later.
 */
using UnityEngine;

public class Skill10Jiguang : MonoBehaviour
{
    [Tooltip("拖入两个子物体")]
    public GameObject kaihuoGameObj;
    public GameObject fasheGameObj;
    float timer = 0;
    [Tooltip("射出的时间")]
    public float shootTime = 1;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        timer = timer + Time.deltaTime;

        kaihuoGameObj.SetActive(true);
        if (timer != 0 && timer >= 1)
        {
            fasheGameObj.SetActive(true);
        }
        if(timer >= 1 + shootTime)
        {
            fasheGameObj.SetActive(false);
            Destroy(gameObject, 0.2f);
        }
        

    }
}
