/*
 * Spawns a pair of skillGameObj copies every timeAv seconds. They are mirrored left and right of
 * this object at a random 0 to 1.6 units, on its current y.
 */
using UnityEngine;
using DG.Tweening;

public class SKill02 : MonoBehaviour
{
    [Tooltip("拖入爆炸物体")]
    public GameObject skillGameObj;
    float timer = 0;
    [Tooltip("设置爆炸频率")]
    public float timeAv = 0.1f;
    void Start()
    {
        



    }

    // Update is called once per frame
    void Update()
    {
        timer = timer + Time.deltaTime;

        

        
        if (timer != 0 && timer >= timeAv)
        {

            float offset=Random.Range(0,1.6f);

            float xRight = transform.position.x + offset;
            float xLeft = transform.position.x - offset;
            Instantiate(skillGameObj, new Vector3(xRight,
                transform.position.y, 0),
                Quaternion.identity);
            Instantiate(skillGameObj, new Vector3(xLeft,
                transform.position.y, 0),
                Quaternion.identity);

            // Resetting to 0 rather than subtracting timeAv drops leftover time, so at most one
            // pair appears per frame.
            timer = 0;
       
        }
        
        
    }
}
