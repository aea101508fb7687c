using System;
using UnityEngine;

/// <summary>
/// Static hero table shared by all scenes, indexed by hero id (0 Zeus to 29 Yurnero, the order of
/// WindowsHeroSkill.HeroName); LifeCycleGame persists the progress arrays.
/// </summary>
public class HeroProperties
{
    public static string[] Name = {
        "Zeus", "Admiral", "Rigwarl", "OmniKnight", "Tiny", "Tinker", "Furion", "Naga", "Rylai", "Centaur",
        "Axe", "Gyrocopter", "Jakiro", "Destroyer", "Enchantress", "Sniper", "Windrunner", "Troll", "Nortrom", "Lina",
        "Ezalor", "Lion", "Krobelus", "Razor", "Mirana", "Tide", "Phoenix", "Viper", "Nevermore", "Yurnero" };
    /// <summary>
    /// Hero icon sprite names, the first 30 of WindowsHeroSkill.HeadIcon.
    /// </summary>
    public static string[] HeroName = {
        "head_icon_zhousi", "head_icon_chuanzhang", "head_icon_gangbeizhu", "head_icon_quannengqishi", "head_icon_xiaoxiao",
        "head_icon_xiubujiang", "head_icon_wuyi", "head_icon_dayuren", "head_icon_bingnv", "head_icon_renma",
        "head_icon_fuwang", "head_icon_zhishengji", "head_icon_shuangtoulong", "head_icon_heiniao", "head_icon_xiaolu",
        "head_icon_huoqiang", "head_icon_fengxing", "head_icon_jumo", "head_icon_chenmo", "head_icon_huonv",
        "head_icon_guangfa", "head_icon_emowushi", "head_icon_siwangxianzhi", "head_icon_dianhun", "head_icon_baihu",
        "head_icon_chaoxi", "head_icon_fenghuang", "head_icon_yalong", "head_icon_yingmo", "head_icon_jiansheng" };
    public static string[] SoulName = {
        "soul_icon_zhousi", "soul_icon_chuanzhang", "soul_icon_gangbeizhu", "soul_icon_quannengqishi", "soul_icon_xiaoxiao",
        "soul_icon_xiubujiang", "soul_icon_wuyi", "soul_icon_dayuren", "soul_icon_bingnv", "soul_icon_renma",
        "soul_icon_fuwang", "soul_icon_zhishengji", "soul_icon_shuangtoulong", "soul_icon_heiniao", "soul_icon_xiaolu",
        "soul_icon_huoqiang", "soul_icon_fengxing", "soul_icon_jumo", "soul_icon_chenmo", "soul_icon_huonv",
        "soul_icon_guangfa", "soul_icon_emowushi", "soul_icon_siwangxianzhi", "soul_icon_dianhun", "soul_icon_baihu",
        "soul_icon_chaoxi", "soul_icon_fenghuang", "soul_icon_yalong", "soul_icon_yingmo", "soul_icon_jiansheng" };
    public static string[] ItemName = {
        "Zeus Relic", "Admiral Relic", "Rigwarl Relic", "OmniKnight Relic", "Tiny Relic", "Tinker Relic",
        "Furion Relic", "Naga Relic", "Rylai Relic", "Centaur Relic", "Axe Relic", "Gyrocopter Relic",
        "Jakiro Relic", "Destroyer Relic", "Enchantress Relic", "Sniper Relic", "Windrunner Relic", "Troll Relic",
        "Nortrom Relic", "Lina Relic", "Ezalor Relic", "Lion Relic", "Krobelus Relic", "Razor Relic",
        "Mirana Relic", "Tide Relic", "Phoenix Relic", "Viper Relic", "Nevermore Relic", "Yurnero Relic" };
    public static string[] IconFrame = { "ui_icon_frame_white", "ui_icon_frame_green", "ui_icon_frame_blue", "ui_icon_frame_purple", "ui_icon_frame_orange" };

    /// <summary>
    /// Level 1 price of each hero, five times the one before; hero 0 costs 10 gold.
    /// </summary>
    public static double[] HeroBaseCost = BaseCosts();
    // Declared before the table that reads them: static fields start in order.
    static readonly int[] SkillLevel = { 10, 25, 50, 100, 200, 400, 800, 999 };
    /// <summary>
    /// Bonus by kind: percent for kinds 1 to 9, the DPS share added as it is for kind 10.
    /// </summary>
    static readonly float[] SkillBonus = { 50, 10, 10, 5, 10, 10, 5, 20, 20, 0.1f };

    /// <summary>
    /// Eight skills a hero: x the kind 1 to 10 that Hero.IncreaseHeroSkillProperty reads, y the
    /// level of WindowsHeroSkill.LevelUnlock that unlocks it, z the bonus.
    /// </summary>
    public static Vector3[][] HeroSkillProperty = SkillTable();

    public static int[] HeroLevel = new int[30];
    public static int[] HeroUnlock = new int[30];
    public static int[] HeroSoul = new int[30];
    public static int[] HeroItem = new int[30];
    public static int[] HeroStarArmyRank = new int[30];
    /// <summary>
    /// Ranks start at 1: UIHero and WindowsHeroSkill index their colours and frames by rank - 1.
    /// </summary>
    public static int[] HeroArmyRank = Filled(30, 1);
    public static double[] HeroDamage = new double[30];
    public static double[] HeroPrice = new double[30];
    public static float[] HeroDamagePercent = Filled(30, 1f);
    public static float[] HeroArmyRankDamage = new float[30];
    public static float HeroAttackSpeed = 1f;
    public static float HeroDamagePercentOnBoss = 1f;

    static T[] Filled<T>(int length, T value)
    {
        T[] array = new T[length];
        for (int i = 0; i < length; i++) array[i] = value;
        return array;
    }

    static double[] BaseCosts()
    {
        double[] costs = new double[30];
        for (int i = 0; i < costs.Length; i++) costs[i] = 10 * Math.Pow(5, i);
        return costs;
    }

    static Vector3[][] SkillTable()
    {
        Vector3[][] table = new Vector3[30][];
        for (int hero = 0; hero < table.Length; hero++)
        {
            table[hero] = new Vector3[SkillLevel.Length];
            for (int slot = 0; slot < SkillLevel.Length; slot++)
            {
                int kind = (hero + slot) % 10 + 1;
                table[hero][slot] = new Vector3(kind, SkillLevel[slot], SkillBonus[kind - 1]);
            }
        }
        return table;
    }
}
