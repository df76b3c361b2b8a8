/*
 * Turns this object so its up axis points directly away from G_V_C.gameObjCharacter in the XY
 * plane. When no character exists it resets the rotation.
 */
using UnityEngine;

public class chaoxiang : MonoBehaviour
{


    // Update is called once per frame
    void Update()
    {

        if (G_V_C.gameObjCharacter)
        {
            Vector3 dir = G_V_C.gameObjCharacter.transform.position - this.transform.position;
            dir.z = 0;
            dir = -dir.normalized;
            transform.up = dir;
        }
        else
        {
            transform.rotation = Quaternion.identity;
        }




    }
}
