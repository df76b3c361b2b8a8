using UnityEngine;

/// <summary>
/// The game's global state, shared by every script. Defaults are those of a fresh run with the
/// first ship.
/// </summary>
public class G_V_C
{
    public static GameObject gameObjCharacter;

    public static int languageNum;
    public static int characterId;
    public static int bgId;
    public static int CharacterHp;
    public static int boomV;
    public static int equiment1Lv = 1;
    public static int equiment2Lv;

    public static int gasV;
    public static int gemOneceV;
    // The dearest skill costs 15.
    public static int mpTotal = 15;
    public static int mpTotalUp;
    public static float skillTime;
    public static float skillRate;

    public static int enemyLevel = 1;
    public static int DropI = 1;
    public static int DropG = 1;
    public static int scoreLv = 1;
    public static int surScore;

    public static float caozuoLingmingdu = 1;
    public static bool isSound = true;
    public static bool isBoom;
    public static bool isShoot;
    public static bool isMoveUp;
    public static bool isRateUp;
    public static bool isRecoveryEngine;
    public static bool isComboReward;
    public static bool isDoubleDrop;
}
