/*
 * Mirrors G_V_C.isShoot every frame onto two objects, showing xlineObj and donghuaObj only while
 * shooting.
 */
using UnityEngine;

public class XlineController : MonoBehaviour
{
    public GameObject xlineObj;
    public GameObject donghuaObj;

    /// <summary>
    /// Copied from the global flag every frame, so the initial true is replaced on the first
    /// Update.
    /// </summary>
    bool isShoot = true;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        isShoot = G_V_C.isShoot;
        if (isShoot)
        {
            xlineObj.SetActive(true);
            donghuaObj.SetActive(true);
        }
        else
        {
            xlineObj.SetActive(false);
            donghuaObj.SetActive(false);
        }
    }
}
