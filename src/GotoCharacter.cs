/*
 * Moves this object toward G_V_C.gameObjCharacter every frame once a trigger tagged "Citie" has
 * set isGoto, which nothing here clears.
 */
using UnityEngine;

public class GotoCharacter : MonoBehaviour
{
    public bool isGoto;

    public float speed = 5f;
    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        if (isGoto)
        {
            if (G_V_C.gameObjCharacter != null)
            {
                // MoveTowards never overshoots; at speed 5 and 0.02 s per frame the step is at
                // most 0.1 units.
                transform.position = Vector3.MoveTowards(transform.position, G_V_C.gameObjCharacter.transform.position, speed * Time.deltaTime);
            }
        }
        
       
    }
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Citie")
        {
            Debug.Log("接触到磁铁范围");
            isGoto = true;
        }
    }
}
