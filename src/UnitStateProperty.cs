/*
 * Holds an enemy's health and rewards and runs its death. Start takes level from G_V_C.enemyLevel,
 * scales hp and drop chances by it, rolls two numbers from 0 to 99 for drops, and finds the
 * GameController. Other code lowers hp directly and calls IsGaoliang, which swaps the sprite
 * shader for gaoliangTime seconds. When hp first reaches 0, Update turns the sprite red, spawns
 * the explosion, rolls gold and item drops, adds score, and schedules Destroy after deathTime. An
 * optional second death object follows once the dead timer reaches deathTime.
 */
using UnityEngine;

public class UnitStateProperty : MonoBehaviour
{
    [Tooltip("难度等级")]
    public int level = 1;
    [Tooltip("生命值")]
    public float hp = 100;
    [Tooltip("获得分数")]
    public int score = 10;
    [Tooltip("死亡掉落金币概率,0-100")]
    public float dropGoldsPr = 0;
    [Tooltip("死亡掉落金币5概率,0-100")]
    public float dropGoldsPr5 = 0;
    [Tooltip("死亡掉落金币概率等级因素")]
    public float dropGoldsLvUp = 0;
    [Tooltip("金币掉落数量,1-n")]
    public int dropN = 1;
    [Tooltip("金币物品")]
    public GameObject gas;
    [Tooltip("金币物品5")]
    public GameObject gas5;
    [Tooltip("死亡掉落物品概率,0-100")]
    public float dropItemsPr = 0;
    [Tooltip("死购买物品5后掉落双道具")]
    public bool isItemDropDouble = false;
    [Tooltip("死亡掉落物品")]
    public GameObject[] dropItemsId;
    [Tooltip("受到攻击高亮的持续时间，一次的")]
    public float gaoliangTime = 0.05f;
    [Tooltip("死亡爆炸动画物体")]
    public GameObject siwangBaozhaObj;

    [Tooltip("是否有二度死亡物体")]
    public bool isDeadTwice = false;
    [Tooltip("死亡模型持续时间")]
    public float deathTime = 1;
    [Tooltip("二度死亡物体")]
    public GameObject siwangObj;

    [Tooltip("是否创建碎片，勾选需要二次爆炸才有效")]
    public bool isCreatSuipian = false;
    [Tooltip("创建碎片的个数")]
    public int suipianN = 1;
    [Tooltip("创建碎片的物体")]
    public GameObject suipian;

    Shader shaderDefault;
    Shader shaderGaoliang;
    Material material;
    bool isGaoliang;
    float gaoliangTimer;
    float timer;
    SpriteRenderer spreteRenderer;
    public bool isDead;
    int rollDropG;
    int rollDropI;
    public bool isBoss = false;
    public GameObject deadCleanObj;
    GameController gamecontroller;
    public bool isPorB;
    public GameObject dropP;
    public GameObject dropB;

    void Start()
    {
        // Overwrites the serialized level with the global enemy level.
        SetLevel(G_V_C.enemyLevel);

        // Each level above 1 adds 10% of base hp, so 100 hp at level 3 becomes 120.
        hp = hp + (level - 1) * hp * 0.1f;
        material = GetComponent<SpriteRenderer>().material;
        shaderDefault = Shader.Find("Sprites/Default");
        shaderGaoliang = Shader.Find("GUI/Text Shader");
        spreteRenderer = GetComponent<SpriteRenderer>();
        // Rolled once here, so each enemy's drop outcome is fixed at spawn and only compared with
        // the scaled chances at death.
        rollDropG =Random.Range(0,100);
        rollDropI = Random.Range(0, 100);

        // For example, dropGoldsLvUp 2 at level 3 adds 6 to the gold chance and 3 to the gold-5
        // chance.
        dropGoldsPr += dropGoldsLvUp * level;
        dropGoldsPr5 += dropGoldsLvUp * level * 0.5f;

        // Global multipliers apply: G_V_C.DropI scales the item chance and G_V_C.DropG the coin
        // count.
        dropItemsPr = dropItemsPr * G_V_C.DropI;
        dropN = dropN * G_V_C.DropG;
        gamecontroller = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

    }

    // Update is called once per frame
    void Update()
    {

        // isDead makes this block run once, so later damage after death triggers nothing here.
        if(hp<=0 && !isDead)
        {
            hp = 0;
            isDead = true;
            spreteRenderer.color = new Color(1, 0, 0, 1);
            Instantiate(siwangBaozhaObj, transform.position, Quaternion.identity);
            // A drop happens when the spawn roll is at or under the chance, so a roll of 30 with
            // chance 30 drops. Each of the dropN coins then rolls 0 to 99 on its own, becoming
            // gas5 when under dropGoldsPr5.
            if (rollDropG <= dropGoldsPr && dropGoldsPr!=0 && dropN!=0)
            {
                for (int i = 0; i < dropN; i++)
                {
                    float dropG = Random.Range(0, 100);
                    if (dropG < dropGoldsPr5)
                    {
                        Instantiate(gas5, transform.position, Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(gas, transform.position, Quaternion.identity);
                    }
                }
               
            }
            if (rollDropI <= dropItemsPr && dropItemsPr!=0)
            {
                // Drops one random item, plus a second one 1.2 units higher when both
                // isItemDropDouble and G_V_C.isDoubleDrop are set.
                int item = Random.Range(0, dropItemsId.Length);
                Instantiate(dropItemsId[item], transform.position, Quaternion.identity);
                if (isItemDropDouble && G_V_C.isDoubleDrop)
                {
                    int itemDouble = Random.Range(0, dropItemsId.Length);
                    Instantiate(dropItemsId[itemDouble],
                        new Vector3(transform.position.x, transform.position.y + 1.2f, 0), Quaternion.identity);
                }
                
                
               
            }

            if(isPorB)
            {
                // isPorB enemies drop dropB when equiment1Lv is at least 5 and CharacterHp at
                // least 2, otherwise dropP.
                if (G_V_C.equiment1Lv >= 5 && G_V_C.CharacterHp >= 2)
                {
                    Instantiate(dropB, transform.position, Quaternion.identity);
                }
                else
                {
                    Instantiate(dropP, transform.position, Quaternion.identity);
                }
            }

            // Score × (1 + 0.2 × (scoreLv − 1)), truncated. E.g. scoreLv 3 turns 10 into 14.
            G_V_C.surScore += (int)(score * (1 + ( G_V_C.scoreLv - 1) * 0.2f));
            if (isBoss)
            {
                // Bosses also spawn deadCleanObj at the origin.
                Instantiate(deadCleanObj, new Vector3(0, 0, 0), Quaternion.identity);
            }
            if(G_V_C.isComboReward)
            {
                gamecontroller.ComboAdd();

            }
            Destroy(gameObject, deathTime);
        }

        // timer measures time since hp reached zero and drives the second death below.
        if(hp <= 0)
        {
            timer+=Time.deltaTime;
        }

        // Runs once, because isDeadTwice is cleared. It spawns siwangObj and, with isCreatSuipian,
        // suipianN copies of suipian.
        if (isDeadTwice && timer>= deathTime)
        {
           


            Instantiate(siwangObj, transform.position, Quaternion.identity);
            timer = 0;
            isDeadTwice = false;
            if(isCreatSuipian)
            {
                for(int i=0;i<suipianN;i++)
                {
                    Instantiate(suipian, transform.position, Quaternion.identity);
                }
            }

            

        }

        // The shader swap lasts gaoliangTime; a new hit during it sets the flag again without
        // resetting gaoliangTimer.
        if (isGaoliang)
        {
            material.shader = shaderGaoliang;
            gaoliangTimer += Time.deltaTime;
            if (gaoliangTimer >= gaoliangTime)
            {
                gaoliangTimer = 0;
                material.shader = shaderDefault;
                isGaoliang = false;
            }
        }
    }

    public void SetLevel(int setLv)
    {
        level = setLv;
    }

    public void IsGaoliang()
    {
        isGaoliang = true;
    }
}
