/*
 * Sets this object's draw order on Start. In UI mode it adds a Canvas if none exists and overrides
 * its sorting order with order. Otherwise it writes order to every Renderer on this object and its
 * children.
 */
using UnityEngine;

public class TrailCengji : MonoBehaviour
{
    public int order;
    public bool isUI=true;
    void Start()
    {
        if (isUI)
        {
            Canvas canvas = this.GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = this.gameObject.AddComponent<Canvas>();

            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {
          Renderer[] renderers =  this.GetComponentsInChildren<Renderer>();
            foreach(Renderer r in renderers)
            {
                r.sortingOrder = order;
            }
        }
       
    }
}
