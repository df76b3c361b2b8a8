/*
 * Checks what an enemy's death brings about: its hit flash, explosion, pickups, score and combo,
 * and how these scale with the run's static settings in G_V_C. Enemies come from Level.Build and
 * are found by name. DropsAt gathers the pickups lying at the x where an enemy died. Most tests
 * set G_V_C before building and play one frame so the enemy's Start runs. They then set hp to 0
 * and play one more frame so the death is handled. Further tests cover a target that rises while
 * hit and an enemy that turns away from the ship.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class EnemyTests
{
    public EnemyTests() => Fresh();

    static UnitStateProperty Enemy(string name = "Enemy1") => Find(name).GetComponent<UnitStateProperty>();

    /// <summary>The names of the pickups lying at x, where the enemy died.</summary>
    static string[] DropsAt(float x) => Engine.Objects
        .Where(g => g.GetComponent<ItemGet>() && g.transform.position.x == x).Select(g => g.name).ToArray();

    [Fact]
    public void EnemyDiesWithItsDropsScoreAndCombo()
    {
        G_V_C.enemyLevel = 5;
        G_V_C.isComboReward = true;
        Level.Build();
        Seconds(1 / 60f);
        var enemy = Enemy();
        // Enemy level 5 gives this enemy 28 hp.
        Assert.Equal(28, enemy.hp);

        // The flash swaps in the text shader, and the sprite shader is back within 0.05 s.
        enemy.IsGaoliang();
        Seconds(1 / 60f);
        Assert.Equal("GUI/Text Shader", enemy.GetComponent<SpriteRenderer>().material.shader.name);
        Seconds(0.05f);
        Assert.Equal("Sprites/Default", enemy.GetComponent<SpriteRenderer>().material.shader.name);

        enemy.hp = 0;
        Seconds(1 / 60f);
        Assert.Equal(0, enemy.GetComponent<SpriteRenderer>().color.g);
        Assert.Equal(1, Count("Explosion"));
        var drops = DropsAt(0);
        // The kill brings three gem drops, one bomb-or-random item, the P drop, 10 points and a
        // combo count of 1.
        Assert.Equal(3, drops.Count(n => n == "gasAdd" || n == "gasAdd5"));
        Assert.Equal(1, drops.Count(n => n == "boomAdd" || n == "randomItem"));
        Assert.Contains("powerAdd", drops);
        Assert.Equal(10, G_V_C.surScore);
        Assert.Equal("1", Find("ComboText").GetComponent<UnityEngine.UI.Text>().text);
        Seconds(0.5f);
        // Unity's == null turns true once the dead enemy is destroyed, 0.5 s later.
        Assert.True(enemy == null);
    }

    [Fact]
    public void RewardsScaleWithTheRun()
    {
        G_V_C.DropG = 2;
        G_V_C.scoreLv = 3;
        G_V_C.equiment1Lv = 5;
        G_V_C.CharacterHp = 2;
        Level.Build();
        Seconds(1 / 60f);
        Enemy().dropItemsPr = 0;
        Enemy().hp = 0;
        Seconds(1 / 60f);
        var drops = DropsAt(0);
        // DropG 2 doubles the 3 gem drops to 6.
        Assert.Equal(6, drops.Count(n => n == "gasAdd" || n == "gasAdd5"));
        // At power 5 with 2 hp the B drop replaces the P drop; no item drop at chance 0.
        Assert.Equal(new[] { "boomAdd" }, drops.Where(n => !n.StartsWith("gas")));
        // 10 x (1 + 0.2 x (3 - 1)).
        Assert.Equal(14, G_V_C.surScore);
    }

    /// <summary>Kills Enemy1, after its Start, with only its item drop left on.</summary>
    static string[] ItemDropsOfKill()
    {
        Enemy().isPorB = false;
        Enemy().dropN = 0;
        Seconds(1 / 60f);
        Enemy().hp = 0;
        Seconds(1 / 60f);
        return DropsAt(0);
    }

    [Fact]
    public void ItemChanceZeroDropsNothingEvenOnARollOfZero()
    {
        Level.Build();
        // A seed whose second roll, the enemy's item roll, is 0.
        int seed = Enumerable.Range(0, 10000).First(s =>
        {
            UnityEngine.Random.InitState(s);
            UnityEngine.Random.Range(0, 100);
            return UnityEngine.Random.Range(0, 100) == 0;
        });
        // The search moves the generator on, so it is seeded again before the enemy makes its
        // rolls.
        UnityEngine.Random.InitState(seed);
        Enemy().dropItemsPr = 0;
        // Even a roll of 0 must not pass a chance of 0.
        Assert.Empty(ItemDropsOfKill());
    }

    [Fact]
    public void DoubleDropNeedsBothFlags()
    {
        Level.Build();
        Enemy().isItemDropDouble = true;
        // With only the enemy's flag on, a single item drops.
        Assert.Single(ItemDropsOfKill());

        Fresh();
        // Fresh clears the first kill; this time the run's flag is on as well.
        G_V_C.isDoubleDrop = true;
        Level.Build();
        Enemy().isItemDropDouble = true;
        Assert.Equal(2, ItemDropsOfKill().Length);
        // The second item lies 1.2 above the enemy's y of 2.
        Assert.Single(Engine.Objects, g => g.GetComponent<ItemGet>() && g.transform.position.y == 2 + 1.2f);
    }

    [Fact]
    public void BossLeavesItsCleanUpThenSecondStageWithFragments()
    {
        G_V_C.equiment1Lv = 5;
        G_V_C.CharacterHp = 1;
        Level.Build();
        Seconds(1 / 60f);
        Enemy("Boss").hp = 0;
        Seconds(1 / 60f);
        // The boss leaves its Clean object at the origin.
        Assert.Equal(new Vector3(0, 0, 0), Find("Clean").transform.position);
        // With 1 hp, power 5 still brings the P drop.
        Assert.Contains("powerAdd", DropsAt(-1.5f));
        Assert.Equal(0, Count("SecondBlast"));
        // The second stage comes 0.5 s later and brings 3 fragments.
        Seconds(0.5f);
        Assert.Equal(1, Count("SecondBlast"));
        Assert.Equal(3, Count("Fragment"));
    }

    [Fact]
    public void HitTargetRisesTintedAndFlashingUntilTwoSecondsAfterTheLastHit()
    {
        StartLevel();
        var target = Find("Target");
        // A shot spawned right on the target hits it.
        Spawn<Transform>(Level.Effect("Shot", 0.05f, "PlaneBullets", 0.2f), -2, -2.4f);
        Seconds(1 / 60f);
        // While hit, the target's blue channel drops to 0.5 and fcp is 50 instead of 10.
        Assert.Equal(0.5f, target.GetComponent<SpriteRenderer>().color.b);
        Assert.Equal(50, target.GetComponent<ZhenDonghua>().fcp);
        Seconds(1);
        Near(-1.4f, target.transform.position.y, 0.05f);
        // 2.1 s after the only hit, both are restored while the target keeps rising.
        Seconds(1.1f);
        Assert.Equal(1, target.GetComponent<SpriteRenderer>().color.b);
        Assert.Equal(10, target.GetComponent<ZhenDonghua>().fcp);
        Near(-0.4f, target.transform.position.y, 0.05f);

        target.transform.position = new Vector3(-2, 4.5f, 0);
        Spawn<Transform>(Level.Effect("Shot", 0.05f, "PlaneBullets", 0.2f), -2, 4.5f);
        Seconds(1);
        // The target goes no higher than y 5.
        Assert.Equal(5, target.transform.position.y);
    }

    [Fact]
    public void EnemyFacesAwayFromTheShipOrResetsWithoutOne()
    {
        StartLevel();
        var enemy = Find("Enemy1").transform;
        enemy.position = Ship.transform.position + new Vector3(1, 1, 0);
        Seconds(1 / 60f);
        var up = enemy.rotation * Vector3.up;
        // With the enemy 1 up and 1 right of the ship, its up vector points along that diagonal,
        // away from the ship.
        Near(0.7071f, up.x);
        Near(0.7071f, up.y);

        Object.Destroy(Ship);
        // Two frames let the ship's removal take effect before the enemy resets to no rotation.
        Seconds(2 / 60f);
        Assert.Equal(Quaternion.identity, enemy.rotation);
    }
}
