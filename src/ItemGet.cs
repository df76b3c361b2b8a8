/*
 * Applies a pickup's effect when a collider tagged "Player" touches it, then destroys the pickup.
 * Gongneng switches on itemStyle and changes shared counters in G_V_C, such as weapon levels, gas,
 * bomb count, skill time and skill rate. When G_V_C.isSound is set, it also plays a clip, and some
 * styles spawn a text or UI object or update GameController text. It relies on Start having found
 * the GameController and chosen the power-up text prefab by G_V_C.languageNum. Gas pickups feed a
 * running count into MpTotalUp, which raises G_V_C.mpTotal in tiers.
 */
using System;
using UnityEngine;

public class ItemGet : MonoBehaviour
{
    /// <summary>
    /// Chosen per pickup in the Inspector. Every ItemStyle value has its own case in Gongneng.
    /// </summary>
    public ItemStyle itemStyle;

    /// <summary>
    /// Power-up text prefab taken from ziPowerUpCn or ziPowerUpEn in Start; it is null until Start
    /// runs.
    /// </summary>
    GameObject ziPowerUp;
    public GameObject ziPowerUpCn;
    public GameObject ziPowerUpEn;

    /// <summary>
    /// Spawned at the pickup's position by both gas styles.
    /// </summary>
    public GameObject gasUI;
    /// <summary>
    /// Found by the GameController tag in Start. The gas branches call it directly, while boomAdd
    /// checks it for null first.
    /// </summary>
    GameController gamecontroller;
    //audio
    public AudioClip soundGetPower;
    /// <summary>
    /// Each clip plays as a one-shot at the pickup's position, so the sound is not cut off when the
    /// pickup is destroyed right after.
    /// </summary>
    public AudioClip soundGetBoom;
    public AudioClip soundGetWeapon;
    public AudioClip soundGetGas;
    public AudioClip soundGetGas5;
    // Use this for initialization
    void Start()
    {
        gamecontroller = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        // Values 1 and 2 both select the Cn prefab; any other value, including 0, selects the En
        // prefab.
        if (G_V_C.languageNum == 1)
        {

            ziPowerUp = ziPowerUpCn;
        }
        else if (G_V_C.languageNum == 2)
        {

            ziPowerUp = ziPowerUpCn;
        }
        else
        {

            ziPowerUp = ziPowerUpEn;

        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Grants at most one tier per call. G_V_C.mpTotalUp counts the tiers already granted, and only
    /// the branch for that count can fire, so tiers come in order and each comes once. Thresholds
    /// 50, 100, 200, 500, 1000, 2000, 5000 and 10000 give +2, +4, +6, +8, +10, +20, +30 and +40.
    /// Example: with mpTotalUp 0 and n 120, only +2 is granted and mpTotalUp becomes 1; the +4 tier
    /// waits for a later call with n at least 100.
    /// </summary>
    void MpTotalUp(int n)
    {
        if (n >= 50 && G_V_C.mpTotalUp == 0)
        {
            G_V_C.mpTotal = G_V_C.mpTotal + 2;
            G_V_C.mpTotalUp++;
            Debug.Log("当前MP最大值提升2");
        }
        else if (n >= 100 && G_V_C.mpTotalUp == 1)
        {
            G_V_C.mpTotal = G_V_C.mpTotal + 4;
            G_V_C.mpTotalUp++;
            Debug.Log("当前MP最大值提升4");
        }
        else if (n >= 200 && G_V_C.mpTotalUp == 2)
        {
            G_V_C.mpTotal = G_V_C.mpTotal + 6;
            G_V_C.mpTotalUp++;
            Debug.Log("当前MP最大值提升6");
        }
        else if (n >= 500 && G_V_C.mpTotalUp == 3)
        {
            G_V_C.mpTotal = G_V_C.mpTotal + 8;
            G_V_C.mpTotalUp++;
            Debug.Log("当前MP最大值提升8");
        }
        else if (n >= 1000 && G_V_C.mpTotalUp == 4)
        {
            G_V_C.mpTotal = G_V_C.mpTotal + 10;
            G_V_C.mpTotalUp++;
            Debug.Log("当前MP最大值提升10");
        }
        else if (n >= 2000 && G_V_C.mpTotalUp == 5)
        {
            G_V_C.mpTotal = G_V_C.mpTotal + 20;
            G_V_C.mpTotalUp++;
            Debug.Log("当前MP最大值提升20");
        }
        else if (n >= 5000 && G_V_C.mpTotalUp == 6)
        {
            G_V_C.mpTotal = G_V_C.mpTotal + 30;
            G_V_C.mpTotalUp++;
            Debug.Log("当前MP最大值提升30");
        }
        else if (n >= 10000 && G_V_C.mpTotalUp == 7)
        {
            // After this tier mpTotalUp is 8, no branch matches any longer, and later calls change
            // nothing.
            G_V_C.mpTotal = G_V_C.mpTotal + 40;
            G_V_C.mpTotalUp++;
            Debug.Log("当前MP最大值提升40");
        }
    }
    public void OnTriggerEnter2D(Collider2D other)
    {
        // Touching the ship applies the pickup.
        if (other.tag == "Player")
        {
            // Every branch of Gongneng ends up destroying this object.
            Gongneng();
        }
    }
    //功能
    public void Gongneng()
    {
        // Public, so the effect can also be applied without a collision. In each branch the
        // optional sound comes first, then the state change and the destroy.
        switch (itemStyle)
        {
            case ItemStyle.powerAdd:
                if (G_V_C.isSound)
                {
                    AudioSource.PlayClipAtPoint(soundGetPower, transform.position);
                }
                // Any nonzero level up to 4 steps up by one and shows the power-up text, so 5 is
                // the highest level reached here; level 0 is left unchanged. At level 5 the pickup
                // instead raises CharacterHp from 1 to 2 and does nothing at any other HP.
                if (G_V_C.equiment1Lv != 0 && G_V_C.equiment1Lv <= 4)
                {
                    G_V_C.equiment1Lv++;
                    Instantiate(ziPowerUp, transform.position, Quaternion.identity);
                }
                else if (G_V_C.equiment1Lv == 5)
                {
                    if (G_V_C.CharacterHp == 1)
                    {
                        G_V_C.CharacterHp++;

                    }
                }
                Destroy(gameObject);
                break;
            case ItemStyle.gasAdd:
                if (G_V_C.isSound)
                {
                    AudioSource.PlayClipAtPoint(soundGetGas, transform.position);
                }
                // Adds 1 to skillTime, gasV and gemOneceV. gemOneceV is the running total
                // MpTotalUp checks, so it is raised before that call.
                G_V_C.skillTime++;
                G_V_C.gasV++;
                G_V_C.gemOneceV++;
                MpTotalUp(G_V_C.gemOneceV);
                // GemSingleText receives the amount just added: 1 here and 5 in gasAdd5.
                gamecontroller.GemSingleText(1);
                Instantiate(gasUI, transform.position, Quaternion.identity);
                Destroy(gameObject);
                break;
            case ItemStyle.gasAdd5:
                if (G_V_C.isSound)
                {
                    AudioSource.PlayClipAtPoint(soundGetGas5, transform.position);
                }
                // Adds 5 to the same three counters. For example, gemOneceV 47 becomes 52, which
                // grants the first tier if mpTotalUp is 0.
                G_V_C.skillTime = G_V_C.skillTime + 5;
                G_V_C.gasV = G_V_C.gasV + 5;
                G_V_C.gemOneceV = G_V_C.gemOneceV + 5;
                MpTotalUp(G_V_C.gemOneceV);
                gamecontroller.GemSingleText(5);
                Instantiate(gasUI, transform.position, Quaternion.identity);
                Destroy(gameObject);
                break;


            case ItemStyle.boomAdd:
                if (G_V_C.isSound)
                {
                    AudioSource.PlayClipAtPoint(soundGetBoom, transform.position);
                }
                // boomV is raised whether or not the GameController was found; only the UI call is
                // skipped.
                if (gamecontroller != null)
                {
                    gamecontroller.BoomUIText();
                }
                else
                {
                    Debug.Log("不能找到GameController物体");
                }
                G_V_C.boomV++;
                Destroy(gameObject);
                break;

            case ItemStyle.randomItem:
                // The int overload of Random.Range excludes the upper bound, so weaponId is 1 to
                // 12 inclusive.
                int weaponId = UnityEngine.Random.Range(1, 13);
                // Maps weaponId to the same skillRate that item1 to item12 set for that number;
                // for example, 9 gives 3.5, as item9 does.
                if (weaponId == 1)
                {
                    G_V_C.skillRate = 4;
                }
                if (weaponId == 2)
                {
                    G_V_C.skillRate = 4;
                }
                if (weaponId == 3)
                {
                    G_V_C.skillRate = 6;
                }
                if (weaponId == 4)
                {
                    G_V_C.skillRate = 3;
                }
                if (weaponId == 5)
                {
                    G_V_C.skillRate=1;
                }
                if (weaponId == 6)
                {
                    G_V_C.skillRate = 4;
                }
                if (weaponId == 7)
                {
                    G_V_C.skillRate = 7;
                }
                if (weaponId == 8)
                {
                    G_V_C.skillRate =2;
                }
                if (weaponId == 9)
                {
                    G_V_C.skillRate = 3.5f;
                }
                if (weaponId == 10)
                {
                    G_V_C.skillRate = 0.7f;
                }
                if (weaponId == 11)
                {
                    G_V_C.skillRate = 5;
                }
                if (weaponId == 12)
                {
                    G_V_C.skillRate = 5;
                }
                if (G_V_C.isSound)
                {
                    AudioSource.PlayClipAtPoint(soundGetWeapon, transform.position);
                }
                // Adds to skillTime rather than resetting it, so a weapon pickup extends time
                // already left; the itemN cases do the same.
                G_V_C.skillTime = G_V_C.skillTime + 10;
                // weaponId also becomes the special-weapon level, so it and skillRate stay matched.
                G_V_C.equiment2Lv = weaponId;
                Destroy(gameObject);
                break;

            // item1 to item12 each set a fixed special-weapon level and skillRate; each pair
            // matches the randomItem table.
            case ItemStyle.item1:
                if (G_V_C.isSound)
                {
                    AudioSource.PlayClipAtPoint(soundGetWeapon, transform.position);
                }
                G_V_C.equiment2Lv = 1;
                G_V_C.skillRate = 4;
                // Destroy is deferred to the end of the frame, so the skillTime line after it
                // still runs; the same holds in each itemN case.
                Destroy(gameObject);
                G_V_C.skillTime = G_V_C.skillTime + 10;
                break;
            case ItemStyle.item2:
                if (G_V_C.isSound)
                {
                    AudioSource.PlayClipAtPoint(soundGetWeapon, transform.position);
                }
                G_V_C.equiment2Lv = 2;
                G_V_C.skillRate = 4;
                Destroy(gameObject);
                G_V_C.skillTime = G_V_C.skillTime + 10;
                break;
            case ItemStyle.item3:
                if (G_V_C.isSound)
                {
                    AudioSource.PlayClipAtPoint(soundGetWeapon, transform.position);
                }
                G_V_C.equiment2Lv = 3;
                G_V_C.skillRate = 6;
                Destroy(gameObject);
                G_V_C.skillTime = G_V_C.skillTime + 10;
                break;
            case ItemStyle.item4:
                if (G_V_C.isSound)
                {
                    AudioSource.PlayClipAtPoint(soundGetWeapon, transform.position);
                }
                G_V_C.equiment2Lv = 4;
                G_V_C.skillRate =3;
                Destroy(gameObject);
                G_V_C.skillTime = G_V_C.skillTime + 10;
                break;
            case ItemStyle.item5:
                if (G_V_C.isSound)
                {
                    AudioSource.PlayClipAtPoint(soundGetWeapon, transform.position);
                }
                G_V_C.equiment2Lv = 5;
                G_V_C.skillRate = 1;
                Destroy(gameObject);
                G_V_C.skillTime = G_V_C.skillTime + 10;
                break;
            case ItemStyle.item6:
                if (G_V_C.isSound)
                {
                    AudioSource.PlayClipAtPoint(soundGetWeapon, transform.position);
                }
                G_V_C.equiment2Lv = 6;
                G_V_C.skillRate = 4;
                Destroy(gameObject);
                G_V_C.skillTime = G_V_C.skillTime + 10;
                break;
            case ItemStyle.item7:
                if (G_V_C.isSound)
                {
                    AudioSource.PlayClipAtPoint(soundGetWeapon, transform.position);
                }
                G_V_C.equiment2Lv = 7;
                G_V_C.skillRate = 7;
                Destroy(gameObject);
                G_V_C.skillTime = G_V_C.skillTime + 10;
                break;
            case ItemStyle.item8:
                if (G_V_C.isSound)
                {
                    AudioSource.PlayClipAtPoint(soundGetWeapon, transform.position);
                }
                G_V_C.equiment2Lv = 8;
                G_V_C.skillRate = 2;
                Destroy(gameObject);
                G_V_C.skillTime = G_V_C.skillTime + 10;
                break;
            case ItemStyle.item9:
                if (G_V_C.isSound)
                {
                    AudioSource.PlayClipAtPoint(soundGetWeapon, transform.position);
                }
                G_V_C.equiment2Lv = 9;
                G_V_C.skillRate = 3.5f;
                Destroy(gameObject);
                G_V_C.skillTime = G_V_C.skillTime + 10;
                break;
            case ItemStyle.item10:
                if (G_V_C.isSound)
                {
                    AudioSource.PlayClipAtPoint(soundGetWeapon, transform.position);
                }
                G_V_C.equiment2Lv = 10;
                // 0.7 is the lowest skillRate in the table.
                G_V_C.skillRate =0.7f;
                Destroy(gameObject);
                G_V_C.skillTime = G_V_C.skillTime + 10;
                break;
            case ItemStyle.item11:
                if (G_V_C.isSound)
                {
                    AudioSource.PlayClipAtPoint(soundGetWeapon, transform.position);
                }
                G_V_C.equiment2Lv = 11;
                G_V_C.skillRate = 5;
                Destroy(gameObject);
                G_V_C.skillTime = G_V_C.skillTime + 10;
                break;
            case ItemStyle.item12:
                if (G_V_C.isSound)
                {
                    AudioSource.PlayClipAtPoint(soundGetWeapon, transform.position);
                }
                // item12 has the same skillRate of 5 as item11; only the level differs.
                G_V_C.equiment2Lv =12;
                G_V_C.skillRate = 5;
                Destroy(gameObject);
                G_V_C.skillTime = G_V_C.skillTime + 10;
                break;
        }
    }
    /// <summary>
    /// Unity stores the selected style as its int (powerAdd 0 through item12 16), so inserting or
    /// reordering members changes the style of pickups already set in the Inspector.
    /// </summary>
    public enum ItemStyle
    {
        powerAdd,
        gasAdd,
        gasAdd5,
        boomAdd,
        randomItem,
        item1,
        item2,
        item3,
        item4,
        item5,
        item6,
        item7,
        item8,
        item9,
        item10,
        item11,
        item12,

    };
}
