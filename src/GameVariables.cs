/// <summary>
/// Shared static settings, counters and balances used across the game; Hero reads TutorialIndex and
/// adds its skill bonuses to IncreaseGoldPercent and ChestGoldPercentage.
/// </summary>
public class GameVariables {
    #region Variables

	/// <summary>
	/// Dialog identifiers are distinct consecutive values from 0 to 5.
	/// </summary>
	public const int DialogMessage  			= 0;
	public const int DialogOpenHero80   		= 1;
	public const int DialogOpenHero160   		= 2;
	public const int DialogFreezeTime   		= 3;
	public const int DialogAutoRobot			= 4;
	public const int DialogNotEnough			= 5;

	public static int indexStatic;
	public static int IntCountBossKilled;
	public static int MonsterKilled;
	public static int BossKilled;
	public static int TapCount;
	public static int TapAngel;
	public static int IntCountBossKilledUnlockHero;
	public static int DaySave;
	public static string DayOfWeek;
	public static int BossIndex;

	public static int m_RemoveAds				= 0;
	public static int m_Rate					= 0;
	/// <summary>
	/// readonly fixes only the array reference; its elements can still be changed.
	/// </summary>
	public static readonly int[] Sticker		= new int[] {21, 32, 11, 16, 3, 2, 5, 29, 19, 8, 12, 25, 0, 9, 4, 28, 13, 22, 18, 31, 10, 23, 6, 24, 20, 15, 17, 30, 27, 26, 14, 1, 7};
	public static int TutorialIndex				= 1;
	public static int Audio						= 1;
	public static int Stage						= 1;
	public static int Wave						= 1;
	public static int Vip						= 0;
	public static int Restore					= 0;
	public static float[] VipProperty			= new float[] {1f, 0f, 1f, 1f, 1f};
	public static int BossFight					= 3;
	public static double Gold					= 0d;
	public static double Jewel					= 0d;
	public static double Diamond				= 0d;
	/// <summary>
	/// Starts at 1 and grows by z / 100 for each met kind 5 hero skill, so one skill with z = 10
	/// makes it 1.1.
	/// </summary>
	public static float IncreaseGoldPercent		= 1f;
	public static int NormalTime				= 10800;
	public static int SpecialTime				= 21600;
	public static double[] Achivement			= new double[] {10d, 10d, 10d, 1000d, 1000d, 1000d, 10d, 100d, 10d};
	public static int[] AutoTime				= new int[3];
	public static int MaxBossUnlockHero			= 1;
	public static int UnlockIndex				= 0;
	/// <summary>
	/// Every slot starts at -1.
	/// </summary>
	public static int[] Unlocks					= new int[] {-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1};
	/// <summary>
	/// Starts at 1 and grows the same way from kind 9 hero skills.
	/// </summary>
	public static float ChestGoldPercentage		= 1f;
	public static float AutoRewardGold			= 1f;

	#endregion
}
