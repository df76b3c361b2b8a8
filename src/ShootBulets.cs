/*
 * Fires bullets from this object while G_V_C.isShoot is true, after a hold delay and then once per
 * rate seconds, with a muzzle effect per shot. Start picks the bullet and effect index from
 * G_V_C.characterId when equiment1Lv is above 0 and isbulletGoble is set, otherwise index 0. Start
 * may also replace rate from a per-character table. Update applies the rate-up bonus and fires.
 * For some characters it also rescales bullets by equiment1Lv, and for character 16 it recomputes
 * rate by level.
 */
using UnityEngine;

public class ShootBulets : MonoBehaviour
{
    [Tooltip("不勾选会被设置的，勾选后可根据子弹自己设置大小")]
    public bool issizeSet = false;
    /// <summary>
    /// Time the button has been held; Update resets it to 0 whenever not shooting.
    /// </summary>
    float holdTimer;
    float shotTimer;
    public GameObject[] bullets;
    int bulletId;

    public GameObject[] fireDonghua;
    int fireDonghuaId;

    bool isShooting = false;

    [Tooltip("设置延迟发射时间,局部的")]
    public float delay = 0.2f;
    [Tooltip("子弹速率随全局判断")]
    public bool isRateGoble = true;
    [Tooltip("设置发射时间间隔")]
    public float rate = 0.23f;
    [Tooltip("设置子弹大小，局部的")]
    public float sizeBullets = 3;
    int lvSize;
    [Tooltip("子弹随全局判断")]
    public bool isbulletGoble = true;
    /// <summary>
    /// The rate chosen in Start, kept so the rate-up bonus is applied once: Update only scales rate
    /// while it still equals this value.
    /// </summary>
    float gongSu;
    void Start()
    {
        if(G_V_C.equiment1Lv>0 && isbulletGoble)
        {
            bulletId = G_V_C.characterId;
            fireDonghuaId = G_V_C.characterId;
        }
        else
        {
            bulletId = 0;
            fireDonghuaId = 0;
        }
        

        // Character ids without a case keep the serialized rate.
        if (isRateGoble)
        {
            switch (G_V_C.characterId)
            {
                case 0:
                    rate = 0.12f;
                    break;
                case 1:
                    rate = 0.6f;
                    break;
                case 2:
                    rate = 0.18f;
                    break;
                case 3:
                    rate = 0.08f;
                    break;
                case 4:
                    rate = 0.5f;
                    break;
                case 5:
                    rate = 0.24f;
                    break;
                case 6:
                    rate = 0.1f;
                    break;
                case 7:
                    rate = 0.3f;
                    break;
                case 8:
                    rate = 0.5f;
                    break;
                case 9:
                    rate = 0.72f;
                    break;
                case 10:
                    rate = 0.05f;
                    break;
                case 11:
                    rate = 0.14f;
                    break;
                case 13:
                    rate = 0.12f;
                    break;
                case 14:
                    rate = 0.7f;
                    break;
                case 15:
                    rate = 0.3f;
                    break;
                case 16:
                    rate = 0.3f;
                    break;
            }
        }
        
      


        gongSu = rate;
    }

    // Update is called once per frame
    void Update()
    {
        if(G_V_C.isRateUp && rate == gongSu)
        {
            // For example, 0.12 becomes 0.09; after that rate no longer equals gongSu, so it is
            // not scaled again.
            rate = gongSu * 0.75f;
        }

        isShooting = G_V_C.isShoot;
        holdTimer = holdTimer + Time.deltaTime;
        // shotTimer counts down to the next shot. holdTimer measures the hold and resets on release,
        // so every new press waits delay again.
        shotTimer = shotTimer - Time.deltaTime;
        // With delay 0.2 and rate 0.12, the first shot comes once the hold passes 0.2 s, then one
        // every 0.12 s.
        if (holdTimer > delay && shotTimer <= 0 && isShooting)
        {
            shootsOne();
            shotTimer = rate;
        }

        if (!isShooting)
        {
            holdTimer = 0;
        }

        // For these characters the bullet size follows equiment1Lv. It is recomputed only when the
        // level differs from the one last stored in lvSize, which starts at 0.
        if (G_V_C.characterId == 0 || G_V_C.characterId == 2 || G_V_C.characterId == 3 ||
            G_V_C.characterId == 4 || G_V_C.characterId == 10 || G_V_C.characterId == 13 || G_V_C.characterId == 14)
        {
            if (lvSize != G_V_C.equiment1Lv && isbulletGoble)
            {
                lvSize = G_V_C.equiment1Lv;
                setShipFire();
            }
        }

        if(G_V_C.characterId == 16)
        {
            setRate();
        }
    }


    /// <summary>
    /// Unless issizeSet is true, sizeBullets is written into the chosen bullets entry's scale
    /// before it is cloned, so the clone takes that size. The bullet uses this object's rotation.
    /// The muzzle effect is parented to G_V_C.gameObjCharacter when that exists, so it moves with
    /// the character.
    /// </summary>
    public void shootsOne()
    {
        if (!issizeSet)
        {
            bullets[bulletId].transform.localScale = new Vector3(sizeBullets, sizeBullets, 1);
        }
        
        Instantiate(bullets[bulletId],
                transform.position,
                Quaternion.Euler(transform.eulerAngles));
        GameObject go=Instantiate(fireDonghua[fireDonghuaId], transform.position, Quaternion.identity);
     
        if(G_V_C.gameObjCharacter)
        {
            go.transform.parent = G_V_C.gameObjCharacter.transform;
        }
     
    }


    public void setShipFire()
    {
        // Half a unit per level plus half, so level 1 gives 1 and level 3 gives 2.
        sizeBullets = 0.5f + G_V_C.equiment1Lv * 0.5f;
    }

    public void setRate()
    {
        if (isRateGoble)
        {
            if (G_V_C.isRateUp)
            {
                // Character 16: interval is 0.3 × (1/level + 0.3), level 0 counting as 1. Level 1
                // gives 0.39 and level 2 gives 0.24; rate-up multiplies by 0.75.
                rate = 0.3f * (1f / Mathf.Max(1, G_V_C.equiment1Lv) + 0.3f) * 0.75f;
            }
            else
            {
                rate = 0.3f * (1f / Mathf.Max(1, G_V_C.equiment1Lv) + 0.3f);
            }
        }
    }
}
