using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the object tagged "GameController": registers the ship for the other scripts and keeps the
/// HUD's bomb, gem and combo texts.
/// </summary>
public class GameController : MonoBehaviour
{
    public AudioClip soundNoBoom;
    public Text boomText;
    public Text gemText;
    public Text comboText;
    int combo;

    void Awake()
    {
        G_V_C.gameObjCharacter = GameObject.FindGameObjectWithTag("Player");
    }

    // Keeps the bomb count right after a bomb is used or picked up.
    void Update()
    {
        BoomUIText();
    }

    public void BoomUIText()
    {
        boomText.text = G_V_C.boomV.ToString();
    }

    public void GemSingleText(int n)
    {
        gemText.text = "+" + n;
    }

    public void ComboAdd()
    {
        combo++;
        comboText.text = combo.ToString();
    }
}
