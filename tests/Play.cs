using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its state in static fields.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the scene as the engine would: frames of 1/60 s and the player's touches.</summary>
static class Play
{
    const float Frame = 1 / 60f;

    /// <summary>A fresh run: an empty scene at time 0, seeded rolls, G_V_C as at the start.</summary>
    public static void Fresh()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        ShakeCamera.isshakeCamera = false;
        G_V_C.gameObjCharacter = null;
        G_V_C.languageNum = G_V_C.characterId = G_V_C.bgId = G_V_C.CharacterHp = G_V_C.boomV = G_V_C.equiment2Lv = 0;
        G_V_C.gasV = G_V_C.gemOneceV = G_V_C.mpTotalUp = G_V_C.surScore = 0;
        G_V_C.equiment1Lv = G_V_C.enemyLevel = G_V_C.DropI = G_V_C.DropG = G_V_C.scoreLv = 1;
        G_V_C.mpTotal = 15;
        G_V_C.skillTime = G_V_C.skillRate = 0;
        G_V_C.caozuoLingmingdu = 1;
        G_V_C.isSound = true;
        G_V_C.isBoom = G_V_C.isShoot = G_V_C.isMoveUp = G_V_C.isRateUp = G_V_C.isRecoveryEngine = false;
        G_V_C.isComboReward = G_V_C.isDoubleDrop = false;
    }

    /// <summary>A fresh run of the example's level, played past the ship's intro flight.</summary>
    public static void StartLevel()
    {
        Level.Build();
        Seconds(1.7f);
    }

    public static void Seconds(float seconds) => Level.Wait(seconds);

    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);

    public static int Count(string name) => Engine.Objects.Count(g => g.name == name);

    public static GameObject Ship => G_V_C.gameObjCharacter;

    public static T Spawn<T>(GameObject prefab, float x, float y) where T : Component =>
        UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity).GetComponent<T>();

    /// <summary>Presses (or drags) at a screen pixel for one frame.</summary>
    public static void Press(float x, float y)
    {
        Input.mouseHeld = true;
        Input.mousePosition = new Vector3(x, y, 0);
        Engine.Step(Frame);
    }

    public static void Release()
    {
        Input.mouseHeld = false;
        Engine.Step(Frame);
    }

    public static void DoubleTap()
    {
        Press(540, 400);
        Release();
        Press(540, 400);
        Release();
    }

    public static void Near(float expected, float actual, float within = 0.01f) =>
        Assert.InRange(actual, expected - within, expected + within);
}
