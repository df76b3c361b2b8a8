/*
 * Checks the game's visual effects by building the example level and stepping it in Play's 1/60 s
 * frames. It covers the laser skill's open, fire and close phases, mirrored blasts, and a frame
 * animation whose life grows with power. It also covers the camera shake, the random background,
 * draw-order setup and a turret that eases its rotation. Each test starts from the constructor's
 * Fresh and Level.Build, so static state and the seeded rolls begin the same way every time.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class EffectTests
{
    public EffectTests()
    {
        Fresh();
        Level.Build();
    }

    /// <summary>
    /// Skill levels count from 1: level n is element n-1 of the controller's skillsObj.
    /// </summary>
    static GameObject Skill(int level) => Find("Skills").GetComponent<SkillController>().skillsObj[level - 1];

    [Fact]
    public void Skill10OpensFiresThenShutsAndGoes()
    {
        var prefab = Skill(10).GetComponent<Skill10Jiguang>();
        // Set on the prefab before Spawn, so the copy fires for 0.5 s.
        prefab.shootTime = 0.5f;
        var beam = Spawn<Skill10Jiguang>(prefab.gameObject, 0, 0);
        Seconds(2 / 60f);
        Assert.True(beam.kaihuoGameObj.activeInHierarchy);
        Assert.False(beam.fasheGameObj.activeInHierarchy);
        Seconds(1);
        Assert.True(beam.fasheGameObj.activeInHierarchy);
        Seconds(0.5f);
        Assert.False(beam.fasheGameObj.activeInHierarchy);
        // A destroyed object compares equal to null through Unity's overloaded ==, so these two
        // checks show the beam outlives its firing by less than 0.25 s.
        Assert.True(beam != null);
        Seconds(0.25f);
        Assert.True(beam == null);
    }

    [Fact]
    public void Skill02SpawnsMirroredBlastPairs()
    {
        Spawn<SKill02>(Skill(2), 1, 2);
        Seconds(0.12f);
        var blasts = Engine.Objects.Where(g => g.name == "Blast").Select(g => g.transform.position).ToArray();
        Assert.Equal(2, blasts.Length);
        // Spawned at x 1, the pair sits mirrored about it, so their x values sum to 2.
        Near(2, blasts[0].x + blasts[1].x);
        Assert.InRange(blasts[0].x, 1, 2.6f);
        Assert.All(blasts, b => Assert.Equal(2, b.y));
        Seconds(0.12f);
        // A second wave 0.12 s later brings the count to 4.
        Assert.Equal(4, Count("Blast"));
    }

    [Fact]
    public void FrameAnimationLoopsAndLivesLongerWithPower()
    {
        var effect = Level.Effect("Spark", 1);
        var animation = effect.GetComponent<ZhenDonghua>();
        animation.spriteZhen = Enumerable.Range(0, 4).Select(i => new Sprite { name = "frame" + i }).ToArray();
        animation.isAddLevelTime = true;
        G_V_C.equiment1Lv = 3;
        Engine.Add(effect);
        Seconds(0.35f);
        Assert.Equal("frame3", effect.GetComponent<SpriteRenderer>().sprite.name);
        Seconds(0.1f);
        Assert.Equal("frame0", effect.GetComponent<SpriteRenderer>().sprite.name);
        // 1 s x (0.5 + 0.5 x 3).
        Seconds(1.5f);
        // 0.35 + 0.1 + 1.5 = 1.95 s is just under the 2 s life; 0.1 s more ends it.
        Assert.True(effect != null);
        Seconds(0.1f);
        Assert.True(effect == null);

        G_V_C.equiment1Lv = 5;
        var strong = Spawn<ZhenDonghua>(Level.Effect("Spark", 1), 0, 0);
        strong.isAddLevelTime = true;
        Seconds(0.1f);
        // At power 5 the life is 1 × (0.5 + 0.5 × 5) = 3 s.
        Assert.Equal(3, strong.limitTime);
    }

    [Fact]
    public void CameraShakesForASecondThenResets()
    {
        var cam = Camera.main;
        ShakeCamera.shakeCamera();
        Seconds(0.5f);
        Assert.NotEqual(0, cam.rect.y);
        // Half-way through, the shake offset is not zero but stays within ±0.005 of the viewport.
        Assert.InRange(cam.rect.y, -0.005f, 0.005f);
        Seconds(0.55f);
        Assert.Equal(0, cam.rect.y);
        Assert.False(ShakeCamera.isshakeCamera);
    }

    [Fact]
    public void BackgroundIsPickedAtRandom()
    {
        // Select is lazy, so the ten builds and the asserts inside the lambda run only when
        // Distinct().Count() walks the sequence.
        var picks = Enumerable.Range(0, 10).Select(_ =>
        {
            Level.Build();
            Seconds(1 / 60f);
            // Last takes the newest background, in case earlier builds left others with the same
            // name.
            var sprite = Engine.Objects.Last(g => g.name == "Background").GetComponent<SpriteRenderer>().sprite;
            Assert.Equal("bg" + G_V_C.bgId, sprite.name);
            return G_V_C.bgId;
        });
        // All 3 backgrounds must turn up across the 10 builds from the fixed seed.
        Assert.Equal(3, picks.Distinct().Count());
    }

    [Fact]
    public void DrawOrderGoesToChildRenderersOrToACanvas()
    {
        var ui = Level.Make("Label");
        var trail = ui.AddComponent<TrailCengji>();
        trail.order = 7;
        var exhaust = Level.Effect("Exhaust", 0);
        exhaust.transform.parent = Find("Ship").transform;
        Engine.Add(ui, exhaust);
        Seconds(1 / 60f);
        // On a UI object the order goes to an overriding Canvas; on a child of the ship it takes
        // the ship's order of 5.
        Assert.True(ui.GetComponent<Canvas>().overrideSorting);
        Assert.Equal(7, ui.GetComponent<Canvas>().sortingOrder);
        Assert.Equal(5, Find("Ship").GetComponent<Renderer>().sortingOrder);
        Assert.Equal(5, exhaust.GetComponent<Renderer>().sortingOrder);
    }

    [Fact]
    public void TurretEasesTowardItsTargetsRotation()
    {
        var turret = Find("Turret").GetComponent<chaoxiang2>();
        var look = Level.Make("Look");
        look.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
        turret.lookTarget = look.transform;
        turret.rotateSpeed = 6;
        Seconds(1 / 60f);
        // One frame at speed 6 covers 6/60 = 0.1 of the 90° gap, which is 9°; after 2 s the turret
        // is within 0.5° of 90.
        Near(9, turret.transform.eulerAngles.z);
        Seconds(2);
        Near(90, turret.transform.eulerAngles.z, 0.5f);
    }
}
