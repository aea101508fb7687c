/*
 * Holds the player's progression and combat multipliers as static fields, shared by Player, the
 * notifications and the save code in LifeCycleGame.
 */
using UnityEngine;

public class PlayerProperties
{
    public static double PlayerLevel = 1.0f;
    public static double PlayerDamage;
    public static double PlayerPrice;

    public static int[] PlayerSkinUnlock = new int[6];
    public static int[] PlayerSkinLevel = new int[6];
    /// <summary>
    /// Defaults for the strength of each skill: index 0 is Skin_1's damage multiplier, index 1 is
    /// Skin_2's attack-speed percent, and indices 2 to 5 are percentage bonuses.
    /// </summary>
    public static int[] PlayerSkinProperty = new int[6]{ 10,
                                                         5,
                                                         5,
                                                         20,
                                                         5,
                                                         5 };
    public static int[] PlayerSkinTime = new int[6];

    /// <summary>
    /// Skill multipliers that rest at 1.0; the Skin_3 to Skin_6 coroutines raise them for a while.
    /// </summary>
    public static float[] PlayerSkinPercentage = new float[6] { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, };

    public static float PlayerCritPercent = 1.0f;
    public static float PlayerDamagePercent = 1.0f;
    public static float PlayerDamagePercentDPS = 0.0f;
    public static float PlayerDamageCritPercent = 1.0f;
    public static bool isAuto;
}
