/*
 * Casts the skill selected by G_V_C.equiment2Lv while the player shoots, paying each cast from the
 * shared G_V_C.skillTime pool. Each Update may regenerate one point, refreshes the cost for the
 * current level, and clamps the pool to G_V_C.mpTotal. It takes skillRate from the global rate
 * when isGobleRate is set, then counts down to the next cast.
 */
using UnityEngine;

public class SkillController : MonoBehaviour
{
    float consumeTime;
    [Tooltip("拖入所有技能物体")]
    public GameObject[] skillsObj;
    float timer = 0;
    float timerhuifu = 0;

    public float skillRate=2;
    float skillIdRate=1;
    public bool isGobleRate = true;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        timerhuifu += Time.deltaTime;
        // With the recovery engine active and a character present, the pool gains 1 point every 2
        // seconds.
        if(timerhuifu >= 2 && G_V_C.isRecoveryEngine && G_V_C.gameObjCharacter)
        {
            G_V_C.skillTime ++;
            timerhuifu = 0;
        }

        SkillConsume(G_V_C.equiment2Lv);

        if(G_V_C.skillTime > 0)
        {
            // The clamp runs only on a positive pool, capping it at mpTotal.
            G_V_C.skillTime = Mathf.Clamp(G_V_C.skillTime, 0, G_V_C.mpTotal);
        }

        if(isGobleRate)
        {
            // skillIdRate stays 1 in this class, so skillRate ends up equal to G_V_C.skillRate.
            skillRate = G_V_C.skillRate * skillIdRate;
        }
        // timer counts down only while firing with a skill equipped and points left. The first
        // cast therefore comes at once, and later ones every skillRate seconds.
        if (G_V_C.isShoot && G_V_C.equiment2Lv != 0 && G_V_C.skillTime > 0)
        {
            timer = timer - Time.deltaTime;
            if (timer <= 0)
            {

                InstSkill();
                timer = skillRate;
            }
        }
    }


    /// <summary>
    /// Maps a skill level to its point cost. Level 0 costs nothing, and levels above 12 keep
    /// whatever cost was set last.
    /// </summary>
    void SkillConsume(int id)
    {
        switch (id)
        {
            case 0:
                consumeTime = 0f;
                break;
            case 1:
                consumeTime = 8;
                break;
            case 2:
                consumeTime = 6f;
                break;
            case 3:
                consumeTime = 5f;
                break;
            case 4:
                consumeTime = 5f;
                break;
            case 5:
                consumeTime = 2f;
                break;
            case 6:
                consumeTime = 8f;
                break;
            case 7:
                consumeTime = 15f;
                break;
            case 8:
                consumeTime = 3f;
                break;
            case 9:
                consumeTime = 7f;
                break;
            case 10:
                consumeTime = 2f;
                break;
            case 11:
                consumeTime = 6f;
                break;
            case 12:
                consumeTime = 8f;
                break;

        }
    }

    public void InstSkill()
    {

        // A cast needs the full cost. When the pool is short nothing spawns, but Update still
        // resets timer, so 5 points against a cost of 8 waits a whole skillRate before trying
        // again.
        if (G_V_C.skillTime >= consumeTime)
        {
            // Skill level n uses skillsObj[n - 1]; levels 1, 4, 7, 11 and 12 are parented here so
            // they follow this object.
            GameObject go = Instantiate(skillsObj[G_V_C.equiment2Lv - 1], transform.position, Quaternion.identity);
            if (G_V_C.equiment2Lv == 1 || G_V_C.equiment2Lv == 4 || G_V_C.equiment2Lv == 7 || G_V_C.equiment2Lv == 11 || G_V_C.equiment2Lv == 12)
            {
                go.transform.parent = this.transform;
            }
            G_V_C.skillTime -= consumeTime;
        }
    }

    public void SetRate(float setRate)
    {
        skillRate = setRate;
    }
}
