/*
 * Reacts to hits from colliders tagged "PlaneBullets". Each hit restarts a two-second window in
 * which the object is tinted, drifts upward capped at y 5, and ZhenDonghua flashes at rate 50.
 * Once the window ends, full white and rate 10 are set again every frame.
 */
using UnityEngine;

public class HitMoveUp : MonoBehaviour
{
    private SpriteRenderer spriteR;
    private ZhenDonghua zhendonghua;
    public float speed = 1;
    /// <summary>
    /// Starts at 2, so the first Update pushes it past the window and the object begins in its
    /// normal state.
    /// </summary>
    private float timer = 2;
    // Use this for initialization
    void Start()
    {
        spriteR = GetComponent<SpriteRenderer>();
        zhendonghua = gameObject.GetComponent<ZhenDonghua>();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer <= 2)
        {
            transform.Translate(Vector3.up * speed * Time.deltaTime);
            if (transform.position.y > 5)
            {
                // Clamps the height at 5 and also forces z to 0.
                transform.position = new Vector3(transform.position.x, 5, 0);
            }
           
        }
        else
        {
            spriteR.color = new Color(1, 1, 1, 1);
            zhendonghua.SetFcp(10);//闪动帧频正常
        }
    }
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlaneBullets")
        {
            timer = 0;
            spriteR.color = new Color(1, 1, 0.5f, 1);
            zhendonghua.SetFcp(50);//增加闪烁频率
        }
    }
}
