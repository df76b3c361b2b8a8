/*
 * Checks what each pickup does once it reaches the ship. Gems add energy and run gems and raise
 * the mp maximum tier by tier. Power raises the level or mends hp, and there are bomb and weapon
 * pickups. A magnet zone draws pickups in. Each test starts with Fresh and StartLevel, so the ship
 * is in place. Touch spawns a pickup on the ship and plays one frame, enough for it to be applied,
 * and Hud reads a HUD text by name.
 */
using UnityEngine;
using Xunit;
using static Play;

public class PickupTests
{
    public PickupTests()
    {
        Fresh();
        StartLevel();
    }

    /// <summary>Drops a pickup on the ship and plays the frame where they touch.</summary>
    static ItemGet Touch(ItemGet.ItemStyle style)
    {
        var item = Spawn<ItemGet>(Level.Pickup(style), Ship.transform.position.x, Ship.transform.position.y);
        Seconds(1 / 60f);
        return item;
    }

    static string Hud(string text) => Find(text).GetComponent<UnityEngine.UI.Text>().text;

    [Fact]
    public void GemTouchingTheShipIsAppliedOnceAndRemoved()
    {
        var gem = Touch(ItemGet.ItemStyle.gasAdd);
        // Half a second more lets the applied gem be removed.
        Seconds(0.5f);
        Assert.True(gem == null);
        Assert.Equal(1, G_V_C.skillTime);
        Assert.Equal(1, G_V_C.gasV);
        Assert.Equal(1, G_V_C.gemOneceV);
        Assert.Equal("+1", Hud("GemText"));
        Assert.Equal(1, Count("GemLabel"));

        Touch(ItemGet.ItemStyle.gasAdd5);
        // gasAdd5 adds 5 more run gems: 1 + 5 = 6.
        Assert.Equal(6, G_V_C.gemOneceV);
        Assert.Equal("+5", Hud("GemText"));
    }

    [Fact]
    public void MpMaximumRisesOneTierAGemInOrder()
    {
        G_V_C.gemOneceV = 49;
        Touch(ItemGet.ItemStyle.gasAdd);
        // Reaching 50 raises mpTotal from 15 to 17; 51 reaches no new tier.
        Assert.Equal(17, G_V_C.mpTotal);
        Touch(ItemGet.ItemStyle.gasAdd);
        Assert.Equal(17, G_V_C.mpTotal);

        // 1000 run gems at once still take only the next tier, +4 at 100.
        G_V_C.gemOneceV = 995;
        Touch(ItemGet.ItemStyle.gasAdd5);
        Assert.Equal(21, G_V_C.mpTotal);
        Touch(ItemGet.ItemStyle.gasAdd);
        // The next tier, reached at 1001, adds 6: from 21 to 27.
        Assert.Equal(27, G_V_C.mpTotal);
    }

    [Fact]
    public void PowerRisesToFiveWithItsLabelThenMendsHpOnlyAtOne()
    {
        G_V_C.equiment1Lv = 4;
        Touch(ItemGet.ItemStyle.powerAdd);
        Assert.Equal(5, G_V_C.equiment1Lv);
        Assert.Equal(1, Count("PowerUpLabelEn"));

        G_V_C.CharacterHp = 1;
        Touch(ItemGet.ItemStyle.powerAdd);
        // Power stops at 5, and with hp at 1 the pickup mends 1 hp instead.
        Assert.Equal(5, G_V_C.equiment1Lv);
        Assert.Equal(2, G_V_C.CharacterHp);
        Touch(ItemGet.ItemStyle.powerAdd);
        // At hp 2 nothing more is mended.
        Assert.Equal(2, G_V_C.CharacterHp);

        G_V_C.languageNum = 2;
        G_V_C.equiment1Lv = 1;
        Touch(ItemGet.ItemStyle.powerAdd);
        // languageNum 2 shows the Cn label instead of the En one.
        Assert.Equal(1, Count("PowerUpLabelCn"));
    }

    [Fact]
    public void BombAndWeaponPickups()
    {
        Touch(ItemGet.ItemStyle.boomAdd);
        Seconds(1 / 60f);
        Assert.Equal(1, G_V_C.boomV);
        Assert.Equal("1", Hud("BoomText"));

        Touch(ItemGet.ItemStyle.item9);
        Assert.Equal(9, G_V_C.equiment2Lv);
        Assert.Equal(3.5f, G_V_C.skillRate);
        Assert.Equal(10, G_V_C.skillTime);

        // A random weapon takes the fixed weapon's rate for the id it rolls.
        float[] rates = { 0, 4, 4, 6, 3, 1, 4, 7, 2, 3.5f };
        // Cleared so that the 10 afterwards can only come from the random pickup.
        G_V_C.skillTime = 0;
        Touch(ItemGet.ItemStyle.randomItem);
        Assert.InRange(G_V_C.equiment2Lv, 1, 9);
        // rates[9] is 3.5, which matches item9 above.
        Assert.Equal(rates[G_V_C.equiment2Lv], G_V_C.skillRate);
        Assert.Equal(10, G_V_C.skillTime);
    }

    [Fact]
    public void MagnetZonePullsAPickupInUntilItIsApplied()
    {
        var ship = Ship.transform.position;
        var gem = Spawn<ItemGet>(Level.Pickup(ItemGet.ItemStyle.gasAdd), ship.x + 2.5f, ship.y);
        var far = Spawn<ItemGet>(Level.Pickup(ItemGet.ItemStyle.gasAdd), ship.x, ship.y + 4);
        Seconds(0.1f);
        // The gem 2.5 units away lies inside the magnet zone; the one 4 units above does not.
        Assert.True(gem.GetComponent<GotoCharacter>().isGoto);
        Assert.Equal(0, G_V_C.gemOneceV);
        // The gem is pulled about 5 units a second, 0.5 in 0.1 s, and is not applied yet.
        Near(ship.x + 2.5f - 5 * 0.1f, gem.transform.position.x, 0.1f);

        Seconds(0.5f);
        Assert.True(gem == null);
        Assert.Equal(1, G_V_C.gemOneceV);
        // The far pickup has not moved.
        Assert.Equal(ship.y + 4, far.transform.position.y);
    }
}
