/*
 * Checks the player ship through Play's simulated touches. It covers the intro flight, drag
 * steering within bounds, speed and the double-tap bomb. It also covers the main gun, the special
 * weapon and its energy cost, energy recovery and the beam. Each test sets G_V_C before
 * Level.Build or StartLevel, because the ship and gun read those settings when the level starts.
 * Press holds the touch at a screen pixel for one frame and Release lifts it; DoubleTap is two
 * taps over four frames. Seconds then plays on with whatever touch state was left.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

public class ShipTests
{
    public ShipTests() => Fresh();

    [Fact]
    public void IntroFlightThenDragSteersWithinBoundaryAndFires()
    {
        Level.Build();
        Seconds(0.8f);
        // Mid-intro the ship is near y −1, and by 1.7 s it has settled at −3.4.
        Near(-1, Ship.transform.position.y, 0.1f);
        Seconds(0.9f);
        Near(-3.4f, Ship.transform.position.y, 0.1f);

        G_V_C.caozuoLingmingdu = 1.5f;
        Press(540, 400);
        // The first press marks where the drag starts and turns shooting on.
        Assert.True(G_V_C.isShoot);
        // 384 pixels are 2 units; at sensitivity 1.5 the target is 3 units above the press.
        Press(540, 784);
        Seconds(1);
        // From −3.4, three units up gives −0.4.
        Near(-0.4f, Ship.transform.position.y, 0.1f);

        // A drag far to the right is stopped at the x boundary of 2.5, and the camera follows to x
        // 1.
        Press(5000, 784);
        Seconds(1);
        Near(2.5f, Ship.transform.position.x);
        Near(1, Camera.main.transform.position.x);
        Release();
        Assert.False(G_V_C.isShoot);
    }

    [Fact]
    public void SpeedComesFromTheCharacterWithMoveUpAndAdds()
    {
        G_V_C.characterId = 13;
        G_V_C.isMoveUp = true;
        StartLevel();
        Press(540, 400);
        Press(540, 1900);
        // The first press marks the drag's start; the second drags far up, so the ship keeps
        // moving at full speed.
        Seconds(0.1f);
        // 14 + 1 a second, over the 7 frames since the drag.
        Near(-3.4f + 15 * 7 / 60f, Ship.transform.position.y, 0.05f);

        Find("Ship").GetComponent<PlayerController>().SetSpeedAdd(-10);
        float y = Ship.transform.position.y;
        Seconds(0.1f);
        // An add of −10 leaves 5 units a second, 0.5 in 0.1 s.
        Near(y + 0.5f, Ship.transform.position.y, 0.05f);
    }

    [Fact]
    public void DoubleTapFiresABombAfterTheLockWithACooldown()
    {
        G_V_C.boomV = 3;
        Level.Build();
        Seconds(0.5f);
        DoubleTap();
        // At 0.5 s the bomb is still locked, so none is spent.
        Assert.Equal(3, G_V_C.boomV);

        Seconds(1.2f);
        DoubleTap();
        Assert.Equal(2, G_V_C.boomV);
        // The bomb spawns at (0, −5); the positions are compared as text.
        Assert.Equal(new Vector3(0, -5, 0).ToString(), Find("Bomb").transform.position.ToString());
        Assert.Equal("2", Find("BoomText").GetComponent<UnityEngine.UI.Text>().text);

        DoubleTap();
        // The cooldown turns down a tap straight after a bomb; 1 s later it has run out.
        Assert.Equal(2, G_V_C.boomV);
        Seconds(1);
        DoubleTap();
        Assert.Equal(1, G_V_C.boomV);
    }

    [Fact]
    public void BombOfCharacters15And16AndNoBomb()
    {
        G_V_C.characterId = 15;
        G_V_C.boomV = 1;
        StartLevel();
        DoubleTap();
        Assert.Equal(1, Count("Bomb15"));

        var sounds = new StringWriter();
        var console = Console.Out;
        // Sounds are written to the console, so output is redirected to capture them and then put
        // back.
        Console.SetOut(sounds);
        Seconds(1);
        DoubleTap();
        Console.SetOut(console);
        Assert.Contains("[sound] noBoom", sounds.ToString());
        // With no bombs left, the tap plays noBoom and the count stays at 0.
        Assert.Equal(0, G_V_C.boomV);

        Fresh();
        G_V_C.characterId = 16;
        G_V_C.boomV = 1;
        StartLevel();
        DoubleTap();
        Assert.Equal(Ship.transform.position.ToString(), Find("Bomb16").transform.position.ToString());
        Assert.Equal(Ship.transform.position.ToString(), Find("Shield").transform.position.ToString());
        // Character 16's bomb and shield spawn on the ship in place of the plain bomb.
        Assert.Equal(0, Count("Bomb"));
    }

    [Fact]
    public void GunFiresAtItsRateWithSizeFromPowerAndMuzzleOnTheShip()
    {
        G_V_C.equiment1Lv = 3;
        StartLevel();
        var gun = Find("Gun").GetComponent<ShootBulets>();
        // Bullets made from the template then stay alive, so every one can be counted.
        gun.bullets[0].GetComponent<ZhenDonghua>().isTimeLimit = false;
        Press(540, 400);
        Seconds(1);
        // In 61 frames: after the 0.2 s delay, one every 0.12 s (8 frames).
        Assert.Equal(7, Count("Bullet0"));
        // Power 3 gives the bullets a scale of 2.
        Assert.Equal(2, Find("Bullet0").transform.localScale.x);
        Assert.Equal(Ship.transform, Find("Muzzle0").transform.parent);
        Release();
        Seconds(1);
        // No bullets are added after the release.
        Assert.Equal(7, Count("Bullet0"));
    }

    [Fact]
    public void RateUpCutsTheIntervalOnceAndCharacter16RateFollowsTheLevel()
    {
        G_V_C.isRateUp = true;
        StartLevel();
        Near(0.09f, Find("Gun").GetComponent<ShootBulets>().rate, 0.001f);

        Fresh();
        G_V_C.characterId = 16;
        G_V_C.equiment1Lv = 2;
        StartLevel();
        var gun = Find("Gun").GetComponent<ShootBulets>();
        Near(0.24f, gun.rate, 0.001f);
        G_V_C.equiment1Lv = 1;
        Seconds(0.1f);
        // The rate follows a level change within 0.1 s.
        Near(0.39f, gun.rate, 0.001f);

        // Rate-up holds for character 16, and level 0 counts as level 1.
        Fresh();
        G_V_C.characterId = 16;
        G_V_C.equiment1Lv = 0;
        G_V_C.isRateUp = true;
        StartLevel();
        // Level 0 takes level 1's interval, 0.39, and rate-up cuts it to 0.39 × 0.75 = 0.2925.
        Near(0.2925f, Find("Gun").GetComponent<ShootBulets>().rate, 0.001f);
    }

    [Fact]
    public void SpecialWeaponSpawnsForItsCostAndFollowsTheShip()
    {
        G_V_C.equiment2Lv = 1;
        G_V_C.skillTime = 10;
        G_V_C.skillRate = 4;
        StartLevel();
        Press(540, 400);
        // Level 1 costs 8, leaving 2 of the 10, and its object sits under Skills.
        Assert.Equal(Find("Skills").transform, Find("Skill1").transform.parent);
        Assert.Equal(2, G_V_C.skillTime);
        Seconds(3);
        G_V_C.equiment2Lv = 2;
        G_V_C.skillTime = 5;
        Seconds(1.05f);
        // Level 2 costs 6: too little energy, and the next try waits skillRate again.
        Assert.Equal(0, Count("Skill2"));
        Assert.Equal(5, G_V_C.skillTime);
        G_V_C.skillTime = 40;
        Seconds(4.1f);
        // Level 2's object is not parented to Skills.
        Assert.Null(Find("Skill2").transform.parent);
        Assert.Equal(9, G_V_C.skillTime);
    }

    [Fact]
    public void RecoveryEngineAddsEnergyEveryTwoSeconds()
    {
        G_V_C.isRecoveryEngine = true;
        Level.Build();
        Seconds(4.1f);
        // One energy every 2 s gives 2 by 4.1 s.
        Assert.Equal(2, G_V_C.skillTime);
    }

    [Fact]
    public void BeamStretchesToTheEnemyAheadAndHitsIt()
    {
        G_V_C.equiment1Lv = 3;
        StartLevel();
        var enemy = Find("Enemy1").GetComponent<UnitStateProperty>();
        enemy.hp = 100;
        var beam = Find("Beam");
        Press(540, 400);
        Seconds(0.5f);
        // After 0.5 s of holding, both the beam and its animation are shown.
        Assert.True(beam.activeInHierarchy && Find("BeamAnimation").activeInHierarchy);
        // The gun is at y -2.8 and the enemy's edge at 1.4.
        Near(4.2f * 102, beam.transform.localScale.y, 1);
        // Attack 1 + 2 x 1, every third frame.
        Assert.Equal(100 - 3 * 10, enemy.hp);
        // At power 3 the hit effect is scaled to 3.5.
        Assert.Equal(3.5f, Find("BeamHit").transform.localScale.x);

        Release();
        // The release hides both at once.
        Assert.False(beam.activeInHierarchy || Find("BeamAnimation").activeInHierarchy);
    }

    [Fact]
    public void BeamCollapsesOnWhatIsNotAnEnemy()
    {
        StartLevel();
        var rock = Level.Make("Rock");
        rock.AddComponent<Collider2D>();
        Engine.Add(rock);
        Press(540, 400);
        Seconds(0.5f);
        // A collider that is not an enemy stops the beam at length 0, so the enemy keeps its 20
        // hp.
        Assert.Equal(0, Find("Beam").transform.localScale.y);
        Assert.Equal(20, Find("Enemy1").GetComponent<UnitStateProperty>().hp);
    }
}
