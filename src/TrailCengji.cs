using UnityEngine;

public class TrailCengji : MonoBehaviour
{
    public int order;
    public bool isUI=true;
    void Start()
    {
        // UI objects sort through an overriding Canvas, added if missing. Others set every child
        // renderer. This runs once, so children added later are not covered.
        if (isUI)
        {
            Canvas layer = this.GetComponent<Canvas>();
            if (layer == null)
            {
                layer = this.gameObject.AddComponent<Canvas>();

            }
            layer.overrideSorting = true;
            layer.sortingOrder = order;
        }
        else
        {
          Renderer[] ers =  this.GetComponentsInChildren<Renderer>();
            foreach(Renderer r in ers)
            {
                r.sortingOrder = order;
            }
        }
       
    }
}
