/*
 * Casts a ray along direction up to 9 units each frame. This object's scale is stretched to reach
 * the first collider hit, and that target is damaged when tagged Enemys. Damage is attack plus
 * attackLvUp for each equiment1Lv above 1. It is dealt every speedTimeHit seconds with a
 * short-lived explosion effect.
 */
using UnityEngine;

public class XRaycastshoot : MonoBehaviour
{

    public Vector2 direction;
    float timerSet;
    [Tooltip("拖入爆炸物体")]
    public GameObject baozhaObj;
    float attackTotal;
    [Tooltip("基础攻击力")]
    public float attack=1;
    [Tooltip("升级提升的攻击力")]
    public float attackLvUp=1;

    [Tooltip("攻击频率")]
    public float speedTimeHit=0.04f;


    void Start()
    {
    }
    void Update()
    {

        attackTotal = attack + (G_V_C.equiment1Lv - 1) * attackLvUp;
        RaycastHit2D hit;
        hit = Physics2D.Raycast(gameObject.transform.position, direction, 9.0f);
        if (hit.collider != null && hit.collider.tag == "Enemys")
        {
            // Length is hit.distance × 102 on y; width is 1 + 0.5 per level, so level 2 gives 2.
            transform.localScale = new Vector3(1 + G_V_C.equiment1Lv * 0.5f, hit.distance * 102, 1);

            if (hit.distance <= 1020)
            {
                timerSet += Time.deltaTime;
                if (timerSet > speedTimeHit)
                {
                    timerSet = 0;
                    // Expects the hit enemy to carry UnitStateProperty; it flashes and its hp
                    // drops by attackTotal.
                    hit.collider.GetComponent<UnitStateProperty>().IsGaoliang();
                    hit.collider.GetComponent<UnitStateProperty>().hp =
                     hit.collider.GetComponent<UnitStateProperty>().hp - attackTotal;

                    GameObject go = Instantiate(baozhaObj, new Vector3(transform.position.x, hit.transform.position.y, 0), Quaternion.identity);
                    go.transform.localScale = new Vector3(2 + G_V_C.equiment1Lv * 0.5f , 2 + G_V_C.equiment1Lv * 0.5f , 1);
                    Destroy(go, 0.04f);
                }

            }
        }
        else
        {
            // With no enemy hit, the beam collapses to zero length and a narrower width.
            transform.localScale = new Vector3(0.5f + G_V_C.equiment1Lv * 0.5f, 0, 1);
        }

    }
}
