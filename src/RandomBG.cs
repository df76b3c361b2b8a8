using UnityEngine;

public class RandomBG : MonoBehaviour
{
    public Sprite[] spriteBg;
    /// <summary>
    /// Chosen in Awake so bgId is set before any Start reads it. The int range excludes Length.
    /// </summary>
    void Awake()
    {
        G_V_C.bgId = Random.Range(0, spriteBg.Length);
    }
    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = spriteBg[G_V_C.bgId];
    }

    // Update is called once per frame
    void Update()
    {

    }
}
