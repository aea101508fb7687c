/*
 * Runs one battle scene: it places heroes, keeps a single enemy alive under TransformEnemy, and
 * turns each kill into drops and progress. Start builds the first enemy, the heroes, the
 * background and the hero buttons. Each enemy's OnKilled event calls OnEnemyKilled, which advances
 * Wave and Stage in GameVariables, pays the drops and calls IESpawn, which builds the next enemy
 * through SpawnEnemy. The flags isBoss, isModeEndless and isFight choose between four states:
 * normal waves, a timed boss, a boss the player has left (Wave held at 9), and a special fight
 * started by SpawnEnemyBoss. OnClickSwitch and the CountDownTimeBoss timer move the scene between
 * these states. Most of the game state lives in the static GameVariables and is saved after each
 * boss kill.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

/// <summary>
/// Start is a coroutine so the hero buttons can appear one at a time. OnEnable and OnDisable add
/// and remove the same set of event handlers.
/// </summary>
public class GameController : MonoBehaviour
{
    #region Các Biến Dùng Chung
    /// <summary>
    /// Name of the stage background that SetBackground last chose; it is null until the first call.
    /// ChangeBackground does not write it, so OnEnemyKilled and OnClickSwitch pass it back in to
    /// restore the stage background after a special fight.
    /// </summary>
    private string currentBGName;

    /// <summary>
    /// Scratch list, rebuilt on each paid kill, holding the numbers from 2 to 9 that divide the
    /// rounded gold reward. One of them becomes the coin count.
    /// </summary>
    private List<int> goldDivisor = new List<int>();
    /// <summary>
    /// Sprite names that SetBackground picks from at random. Once a background is set,
    /// SetBackground needs at least two entries here or its retry loop cannot end.
    /// </summary>
    private readonly string[] bg_name = { "scene_bingxue", "scene_gongdian", "scene_guchengyiji", "scene_huangyuan", "scene_jiaowai", "scene_lanseshenye", "scene_rongyan", "scene_shamo", "scene_yinansenlin", "scene_yougu"};
    #endregion
    #region Script
    public UIController _UIController;
    #endregion
    #region Hình Ảnh
    public tk2dSprite Background;

    public GameObject Angel;    
    #endregion
    #region Tạo Ra
    /// <summary>
    /// Enemy prefabs: SpawnEnemy picks one at random, and SpawnEnemyBoss takes the one at the given
    /// index.
    /// </summary>
    public GameObject[] Enemys;
    /// <summary>
    /// Hero prefabs indexed by hero ID. SpawnHero and OnHeroUnlockListener use the same index as
    /// HeroProperties.HeroUnlock.
    /// </summary>
    public GameObject[] Heros;

    /// <summary>
    /// Every coin, jewel and diamond drop receives this as its TransTarget.
    /// </summary>
    public Transform[] _TransTarget;
    /// <summary>
    /// Free ground slots for heroes. Each placement removes the chosen slot by assigning a shorter
    /// array, so no two heroes share a slot and the list only shrinks while this object lives.
    /// </summary>
    public Transform[] HeroListTransform;    
    /// <summary>
    /// Free slots for the sky hero types 11, 12, 13, 26, 27 and 28. They are used up the same way
    /// as HeroListTransform.
    /// </summary>
    public Transform[] SkyListTransform;    
    /// <summary>
    /// Soul prefabs. The index used to create a soul is also written to its Soul.ID.
    /// </summary>
    public GameObject[] Souls;
    public GameObject UI_RewardGold;
    public GameObject UI_BtnHero;
    public Transform TransformEnemy;
    public GameObject SpawnEffect;
    public GameObject SmokeEffect;
    public GameObject Jewel;
    public GameObject Coin;
    public GameObject Diamond;    
    public GameObject SceneBossText;
    public GameObject SceneUnlockBg;
    public GameObject SceneSpcFinish;
    public GameObject SceneSpcFailure;
    #endregion
    #region Thanh Máu Quái
    /// <summary>
    /// The health bar is rewired to each new enemy: it receives that enemy's OnHited events and is
    /// reset on spawn.
    /// </summary>
    public EnemyHealth EnemyHealthScript;
    #endregion
    #region Số Lượng Tài Nguyên
    public TextMeshPro TxtJewel;
    public TextMeshPro TxtGold;
    public TextMeshPro TxtDiamond;
    public tk2dTextMesh TxtStage;
    public tk2dTextMesh TxtWave;
    #endregion    
    #region Đóng Băng Thời Gian
    public tk2dFontData NormalFont;
    public tk2dFontData FreezeFont;
    /// <summary>
    /// Freeze button. SpawnEnemy shows it only when it spawns a boss, and FreezeTime hides it once
    /// it has been used.
    /// </summary>
    public GameObject UI_FreezeTime;
    #endregion
    #region Cảnh
    public GameObject UI_Scene;
    public GameObject UI_Boss;    
    public GameObject UI_Time;
    public GameObject UI_Time_Progress;    
    #endregion    
    #region Button Chuyển Stage    
    /// <summary>
    /// Stage buttons: FightBoss is for normal waves, LeaveBoss for a regular boss, and LeaveScp for
    /// a special fight. SpawnEnemy sets all three on every spawn so that only the matching one is
    /// shown.
    /// </summary>
    public GameObject FightBoss;
    public GameObject LeaveBoss;
    public GameObject LeaveScp;
    #endregion
    #region Dialog Thoát
    public GameObject Dialog_Quit;
    #endregion
    #region Các Biến Private
    /// <summary>
    /// The enemy currently in play. SpawnEnemy and SpawnEnemyBoss replace it, and OnEnemyKilled
    /// reads it to unhook the dead enemy's events.
    /// </summary>
    private GameObject Enemy_Clone;  
    /// <summary>
    /// True while the current or next enemy is the stage boss. It is set when Wave reaches 10 or
    /// when the player switches to the boss. It is cleared on a boss kill or when the player leaves
    /// the boss.
    /// </summary>
    private bool isBoss; 
    /// <summary>
    /// Set when the player leaves a boss. Kills then stop advancing Wave, which stays at 9, so
    /// normal enemies repeat until the player switches back to the boss.
    /// </summary>
    private bool isModeEndless;
    /// <summary>
    /// True during a special fight started by SpawnEnemyBoss. Kills in that fight do not advance
    /// Wave, and they pay souls of GameVariables.BossIndex instead of the normal drops.
    /// </summary>
    public bool isFight;
    /// <summary>
    /// Seconds left on the boss timer. CountDownTimeBoss lowers it in 0.1 s steps, and it is reset
    /// to 30 whenever a boss starts.
    /// </summary>
    private float TimeBoss = 30f;
    #endregion
    #region Các Giá Trị Thưởng
    /// <summary>
    /// Boss health factor indexed by Stage % 5. For example, stages 10, 11, 12, 13 and 14 give 2,
    /// 4, 6, 7 and 10 times baseHealth.
    /// </summary>
    private int[] bossMultiplier = { 2, 4, 6, 7, 10 };
    private double bossHealth;
    private double bossGold;
    /// <summary>
    /// Drop settings for the kill being paid out: jewel count, diamond count and percent chance,
    /// and soul percent chance. OnEnemyKilled writes them before its drop code reads them.
    /// </summary>
    private int baseJewel;
    private int baseDiamond;
    private int percentDiamond;
    /// <summary>
    /// Index of the last random soul prefab; it is reused as that soul's ID.
    /// </summary>
    private int baseSoul;
    private int percentSoul;
    /// <summary>
    /// Health of a normal enemy at the current stage. The defaults of 11 health and 1 gold hold
    /// only for stage 1; Start and each stage advance recompute both values from the stage.
    /// </summary>
    public double baseHealth = 11;
    public double baseGold = 1;
    /// <summary>
    /// True when the enemy being paid for has TypeOfEnemy 0, which triples the coin count. A boss
    /// kill does not update it, so it keeps the value from the kill before the boss.
    /// </summary>
    private bool isChest;
    #endregion
    #region Bắt Đầu
    /// <summary>
    /// The stats are computed first because SpawnEnemy reads baseHealth. After that, the method
    /// yields only to space out the hero buttons.
    /// </summary>
    private IEnumerator Start()
    {
        // Stage 1 skips this and keeps the field defaults.
        if (GameVariables.Stage > 1)
        {
            // Enemy health grows by ×1.57 per stage up to stage 156, and by ×1.17 per stage after
            // that. For example, stage 2 gives 18.5 × 1.57² ≈ 45.6 health. The gold factor stops
            // rising at stage 150, so stage 2 gold ≈ 45.6 × 0.0209 ≈ 0.95, before the bonuses that
            // a stage advance also applies.
            baseHealth = 18.5 * Math.Pow(1.57, Math.Min(GameVariables.Stage, 156)) * Math.Pow(1.17, Math.Max(GameVariables.Stage - 156, 0));
            baseGold = baseHealth * (0.02 + 0.00045 * Math.Min(GameVariables.Stage, 150));
            // The gold bonuses multiply together: skin entry 5, IncreaseGoldPercent and
            // AutoRewardGold, plus VipProperty[2] only when Vip is above 0.
            baseGold *= PlayerProperties.PlayerSkinPercentage[5] * GameVariables.IncreaseGoldPercent * GameVariables.AutoRewardGold * (GameVariables.Vip > 0 ? GameVariables.VipProperty[2] : 1f);
        }

        SpawnEnemy();
        SpawnHero();        
        SetBackground();
        // Random.Range with ints returns 60 to 89, so the angel's first delay is that many
        // seconds, scaled by VipProperty[3] for VIP players.
        Invoke("SpawnAngel", Random.Range(60, 90) * (GameVariables.Vip > 0 ? GameVariables.VipProperty[3] : 1f));

        for (int index = 0; index < GameVariables.Unlocks.Length; index++)
        {            
            // -1 marks a hero without a button; every other entry gets one.
            if (GameVariables.Unlocks[index] != -1)
            {
                GameObject UI_BtnHero_Clone = (GameObject)Instantiate(UI_BtnHero);
                // Each button starts at x = 4 and slides to x = 0. Its z comes from the index, so
                // index 4 sits at z ≈ 1.33.
                UI_BtnHero_Clone.transform.position = new Vector3(4f, 0f, index / 3f);
                UI_BtnHero_Clone.GetComponent<UI_BtnHero>().HeroID = index;

                UI_BtnHero_Clone.transform    
                    .DOMoveX(0f, 0.5f)
                    .SetEase(Ease.Linear);

                // The 0.2 s wait after each shown button staggers their slide-ins.
                yield return new WaitForSeconds(0.2f);
            }
        }        
    }
    /// <summary>
    /// Reschedules itself on every call, even before stage 10 when it spawns nothing. As a result,
    /// the angel starts appearing within one interval of reaching stage 10.
    /// </summary>
    private void SpawnAngel()
    {
        if (GameVariables.Stage >= 10)
        {
            Instantiate(Angel, new Vector3(6f, 4f, 0f), Quaternion.identity);
        }

        Invoke("SpawnAngel", Random.Range(60, 90) * (GameVariables.Vip > 0 ? GameVariables.VipProperty[3] : 1f));
    }
    #endregion
    #region Event
    /// <summary>
    /// The tutorial handlers open the next tutorial step when the matching currency arrives.
    /// </summary>
    private void OnEnable()
    {
        UniRate.Instance.OnUserAttemptToRate += this.OnUserAttemptToRate;
        EventManager.HeroUnlockListener += this.OnHeroUnlockListener;
        EventManager.IncreaseCoinListener += OnIncreaseCoinListener;
        EventManager.IncreaseSoulListener += OnIncreaseSoulListener;
        EventManager.IncreaseDiamondListener += OnIncreaseDiamondListener;       
    }
    private void OnDisable()
    {
        UniRate.Instance.OnUserAttemptToRate -= this.OnUserAttemptToRate;       
        EventManager.HeroUnlockListener -= this.OnHeroUnlockListener;
        EventManager.IncreaseCoinListener -= OnIncreaseCoinListener;
        EventManager.IncreaseSoulListener -= OnIncreaseSoulListener;
        EventManager.IncreaseDiamondListener -= OnIncreaseDiamondListener;        
    }    
    /// <summary>
    /// Setting m_Rate to 1 stops the rate prompt that OnEnemyKilled shows every fifth stage.
    /// </summary>
    private void OnUserAttemptToRate()
    {
        GameVariables.m_Rate = 1;
    }
    /// <summary>
    /// Tutorial steps 2, 3 and 5 pair with the forced drops in OnEnemyKilled: step 2 pays 6 gold,
    /// step 3 a soul with a count of 10, and step 5 one diamond. When that currency arrives, the
    /// next step opens.
    /// </summary>
    private void OnIncreaseCoinListener()
    {
        if (GameVariables.TutorialIndex == 2)
        {
            EventManager.FireOpenTutorialListener();
        }
    }
    private void OnIncreaseDiamondListener()
    {
        if (GameVariables.TutorialIndex == 5)
        {
            EventManager.FireOpenTutorialListener();
        }
    }
    private void OnIncreaseSoulListener()
    {
        if (GameVariables.TutorialIndex == 3)
        {
            EventManager.FireOpenTutorialListener();
        }
    }
    #endregion
    #region Cập Nhật Nội Dung
    private void Update()
    {       
        // GetKey is true on every frame the key is held, so the active check stops the dialog from
        // being activated again each frame.
        if (Input.GetKey(KeyCode.Escape))
        {
            if (!Dialog_Quit.activeInHierarchy)
            {
                Dialog_Quit.SetActive(true);
            }
        }
        // The currency labels are rewritten every frame straight from GameVariables, so changes
        // made anywhere show without needing an event.
        TxtJewel.text = Util.DoubleConvert(GameVariables.Jewel, 2);
        TxtGold.text = Util.DoubleConvert(GameVariables.Gold, 2);
        TxtDiamond.text = Util.DoubleConvert(GameVariables.Diamond, 2);
    }
    #endregion
    #region Phông Nền
    /// <summary>
    /// Draws names until one differs from the current background, so each call shows a new
    /// background. On the first call currentBGName is null, so any draw is accepted.
    /// </summary>
    private void SetBackground()
    {
        string new_bg = bg_name[Random.Range(0, bg_name.Length)];
        while (currentBGName == new_bg)
        {
            new_bg = bg_name[Random.Range(0, bg_name.Length)];
        }
        currentBGName = new_bg;
        Background.SetSprite(new_bg);
    }
    /// <summary>
    /// Sets the sprite without touching currentBGName.
    /// </summary>
    public void ChangeBackground(string name)
    {
        Background.SetSprite(name);
    }
    #endregion
    #region Spawn Quái 
    /// <summary>
    /// Builds the next enemy from isBoss and the stage stats, then wires up its events. Callers
    /// must set isBoss, Wave and Stage before calling this.
    /// </summary>
    private void SpawnEnemy()
    {
        // Each spawn clears the freeze state: the button hides (the boss branch shows it again)
        // and the timer font returns to normal.
        UI_FreezeTime.SetActive(false);
        UI_Time.GetComponent<tk2dTextMesh>().font = NormalFont;

        TxtStage.text = GameVariables.Stage.ToString();
        if (!isBoss)        
        {            
            // Pulses the wave label up to 1.1 scale and back, over 0.2 s in total.
            TxtWave.gameObject.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.1f)
                .SetEase(Ease.Linear)
                .SetLoops(2, LoopType.Yoyo);
            // Shows the count out of 10, for example 3/10.
            TxtWave.text = GameVariables.Wave + "/" + 10;
            FightBoss.SetActive(true);
            LeaveBoss.SetActive(false);
            LeaveScp.SetActive(false);
        }
        else
        {            
            UI_Boss.SetActive(true);

            UI_Time.SetActive(true);
            UI_Time_Progress.SetActive(true);
            // Each new boss gets the full 30 s and a full bar. CountDownTimeBoss then moves the
            // clip rect's x downward.
            TimeBoss = 30;
            UI_Time_Progress.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0f, 0f, 1f, 1f);

            FightBoss.SetActive(false);
            LeaveBoss.SetActive(true);
            LeaveScp.SetActive(false);
        }

        // Random.Range with ints excludes the upper bound, so any prefab in Enemys can be picked.
        Enemy_Clone = (GameObject)Instantiate(Enemys[Random.Range(0, Enemys.Length)]);
        Enemy_Clone.transform.parent = TransformEnemy;
        Enemy_Clone.transform.localPosition = Vector3.zero;
        Enemy_Clone.transform.rotation = Quaternion.identity;
        
        if (!isBoss)
        {
            Enemy_Clone.GetComponent<Enemy>().Init(baseHealth);
        }
        else
        {            
            // For example, at stage 12 the index is 12 % 5 = 2, which picks ×6, so boss health is
            // 6 × baseHealth, times VipProperty[4] for VIP players.
            bossHealth = baseHealth * bossMultiplier[GameVariables.Stage % 5] * (GameVariables.Vip > 0 ? GameVariables.VipProperty[4] : 1f);
            Enemy_Clone.GetComponent<Enemy>().Init(bossHealth);

            // Starts the 0.1 s countdown chain. OnEnemyKilled and OnClickSwitch cancel it when the
            // boss ends.
            Invoke("CountDownTimeBoss", 0);
            UI_FreezeTime.SetActive(true);
        }
        // Hooked up once per spawned enemy; OnEnemyKilled removes both handlers from the dead
        // enemy.
        Enemy_Clone.GetComponent<Enemy>().OnHited += EnemyHealthScript.OnEnemyHited;
        Enemy_Clone.GetComponent<Enemy>().OnKilled += OnEnemyKilled;
        EnemyHealthScript.EnemyScript = Enemy_Clone.GetComponent<Enemy>();
        EnemyHealthScript.ResetHealthBar();

        // Player reads the current enemy through this static field, so it must be updated on every
        // spawn.
        Player.EnemyScript = Enemy_Clone.GetComponent<Enemy>();
    }    
    /// <summary>
    /// Starts a special fight against Enemys[IntParams] with the given health, replacing the
    /// current enemy at once. isBoss and Wave are left unchanged, so OnClickSwitch can return to
    /// the same normal or boss state when the fight ends or is left.
    /// </summary>
    public void SpawnEnemyBoss(int IntParams, double health)
    {       
        Destroy(Enemy_Clone);
        isFight = true;

        TimeBoss = 30;
        UI_Time_Progress.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0f, 0f, 1f, 1f);
        UI_Time_Progress.SetActive(true);
        UI_Time.SetActive(true);

        // The stage UI hides for the fight; OnEnemyKilled and OnClickSwitch show it again.
        UI_Scene.SetActive(false);
        UI_Boss.SetActive(true);

        FightBoss.SetActive(false);
        LeaveBoss.SetActive(false);
        LeaveScp.SetActive(true);

        Enemy_Clone = (GameObject)Instantiate(Enemys[IntParams]);
        Enemy_Clone.transform.parent = TransformEnemy;
        Enemy_Clone.transform.localPosition = Vector3.zero;
        Enemy_Clone.transform.rotation = Quaternion.identity;

        Enemy_Clone.GetComponent<Enemy>().Init(health);

        // Cancelling first keeps a single countdown chain in case a regular boss timer was already
        // running.
        CancelInvoke("CountDownTimeBoss");
        Invoke("CountDownTimeBoss", 0);

        Enemy_Clone.GetComponent<Enemy>().OnHited += EnemyHealthScript.OnEnemyHited;
        Enemy_Clone.GetComponent<Enemy>().OnKilled += OnEnemyKilled;
        EnemyHealthScript.EnemyScript = Enemy_Clone.GetComponent<Enemy>();
        EnemyHealthScript.ResetHealthBar();

        Player.EnemyScript = Enemy_Clone.GetComponent<Enemy>();
    }
    #endregion
    #region Spawn Người Hùng
    /// <summary>
    /// Places one hero for each nonzero HeroUnlock entry in a random free slot. Each slot list
    /// needs at least as many slots as the heroes placed on it.
    /// </summary>
    private void SpawnHero()
    {
        GameObject Hero_Clone = null;
        for (int index = 0; index < HeroProperties.HeroUnlock.Length; index++)
        {            
            if (HeroProperties.HeroUnlock[index] != 0)
            {
                var transformIndex = 0;

                Hero_Clone = (GameObject)Instantiate(Heros[index]);
                int type = Hero_Clone.GetComponent<Hero>().TypeOfHero;
                // These six types go to sky slots. OnHeroUnlockListener sends the same IDs to the
                // sky list.
                if (type == 11 || type == 12 || type == 13 || type == 26 || type == 27 || type == 28)
                {                                    
                    transformIndex = Random.Range(0, SkyListTransform.Length);
                    Hero_Clone.transform.parent = SkyListTransform[transformIndex];
                    // Local z copies the slot's local y, so a slot placed higher gives the hero a
                    // larger z.
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, SkyListTransform[transformIndex].localPosition.y);
                    // Removes the used slot by index so that later heroes, including ones unlocked
                    // during play, cannot take it.
                    SkyListTransform = SkyListTransform.Where((source, i) => i != transformIndex).ToArray();
                }
                else
                {                    
                    transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    HeroListTransform = HeroListTransform.Where((source, i) => i != transformIndex).ToArray();
                }                
                Hero_Clone.transform.rotation = Quaternion.identity;
                Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
            }
        }
    }

    /// <summary>
    /// Places a hero unlocked during play. IDs 11, 12, 13, 26, 27 and 28 take a random sky slot and
    /// other IDs a random ground slot, and each used slot is removed as in SpawnHero. Only IDs 0 to
    /// 29 have a case, and the spawn effect at the end needs Hero_Clone to have been set by one of
    /// them.
    /// </summary>
    public void OnHeroUnlockListener(int HeroID)
    {
        GameObject Hero_Clone = null;        

        switch (HeroID)
        {
            case 0:
                {                        
                    // Hero 0 always takes index 20 of the list as it stands now, after earlier
                    // removals, so the list must still hold more than 20 slots.
                    var transformIndex = 20;
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }            

            case 1:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }               

            case 2:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }                

            case 3:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }

            case 4:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }
                
            case 5:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();                    
                    break;
                }
                
            case 6:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();                    
                    break;
                }
                
            case 7:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }              

            case 8:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }                

            case 9:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }                

            case 10:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }                

            case 11:
                {                        
                    var transformIndex = Random.Range(0, SkyListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = SkyListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, SkyListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    SkyListTransform = SkyListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }
                
            case 12:
                {                        
                    var transformIndex = Random.Range(0, SkyListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = SkyListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, SkyListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    SkyListTransform = SkyListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }
                
            case 13:
                {                        
                    var transformIndex = Random.Range(0, SkyListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = SkyListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, SkyListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    SkyListTransform = SkyListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }
                
            case 14:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }
                
            case 15:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }
                
            case 16:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }
                
            case 17:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }
                
            case 18:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }
                
            case 19:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }
                
            case 20:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }
                
            case 21:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }
                
            case 22:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }
                
            case 23:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }
                
            case 24:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }
                
            case 25:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }
                
            case 26:
                {                        
                    var transformIndex = Random.Range(0, SkyListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = SkyListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, SkyListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    SkyListTransform = SkyListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }
                
            case 27:
                {                        
                    var transformIndex = Random.Range(0, SkyListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = SkyListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, SkyListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    SkyListTransform = SkyListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }              

            case 28:
                {                        
                    var transformIndex = Random.Range(0, SkyListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = SkyListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, SkyListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    SkyListTransform = SkyListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }
                
            case 29:
                {                        
                    var transformIndex = Random.Range(0, HeroListTransform.Length);
                    Hero_Clone = (GameObject)Instantiate(Heros[HeroID]);
                    Hero_Clone.transform.parent = HeroListTransform[transformIndex];
                    Hero_Clone.transform.localPosition = new Vector3(0f, 0f, HeroListTransform[transformIndex].localPosition.y);
                    Hero_Clone.transform.rotation = Quaternion.identity;
                    Hero_Clone.GetComponent<Hero>().TransformEnemy = TransformEnemy;
                    HeroListTransform = HeroListTransform.Where((source, index) => index != transformIndex).ToArray();
                    break;
                }               
        }

        // The spawn effect is parented to the new hero, 0.5 above its origin, and is destroyed
        // after 0.4 s.
        GameObject SpawnEffect_Clone = (GameObject)Instantiate(SpawnEffect);
        SpawnEffect_Clone.transform.parent = Hero_Clone.transform;
        SpawnEffect_Clone.transform.localPosition = new Vector3(0f, 0f, 0f) + new Vector3(0f, 0.5f, 0f);
        SpawnEffect_Clone.transform.rotation = Quaternion.identity;
        Destroy(SpawnEffect_Clone, 0.4f);
    }
    #endregion
    #region ???
    /// <summary>
    /// Called through the dead enemy's OnKilled event. It first moves the wave and stage state,
    /// which also sets the drop settings. It then pays the drops or the special-fight reward,
    /// unhooks the dead enemy, and spawns the next enemy through IESpawn.
    /// </summary>
    private void OnEnemyKilled(int TypeOfEnemy)
    {        
        // Endless mode and special fights do not advance the wave, so in endless mode Wave holds
        // at 9 and normal enemies keep coming.
        if (!isModeEndless && !isFight)
        {
            GameVariables.MonsterKilled++;
            GameVariables.Wave++;
           
        }
        // Wave 10 means nine normal enemies have been killed since Wave 1, so IESpawn builds the
        // boss next. This kill itself still pays as a normal enemy.
        if (GameVariables.Wave == 10)
        {
            Instantiate(SceneBossText);
            isBoss = true;            

            UI_Boss.SetActive(true);

            UI_Time.SetActive(true);
            UI_Time_Progress.SetActive(true);
            
            FightBoss.SetActive(false);
            LeaveBoss.SetActive(true);

            percentDiamond = 10;
            baseDiamond = 1;
            percentSoul = 2;
            baseJewel = 0;
            if (TypeOfEnemy == 0)
            {
                isChest = true;
            }
            else
            {
                isChest = false;
            }
        }
        else if (GameVariables.Wave > 10)
        {
            // Both boss counters rise by one per boss kill. IntCountBossKilledUnlockHero drives
            // the hero unlock below.
            GameVariables.IntCountBossKilledUnlockHero++;
            GameVariables.BossKilled++;
            isBoss = false;

            UI_Boss.SetActive(false);

            UI_Time.SetActive(false);
            UI_Time_Progress.SetActive(false);           

            GameVariables.Stage++;
            GameVariables.Wave = 1;

            CancelInvoke("CountDownTimeBoss");
            TimeBoss = 30;
            UI_Time_Progress.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0f, 0, 1, 1);

            // Every fifth stage changes the background. Multiples of 10 show the gold reward; the
            // others play the unlock sound and scene. For example, stage 10 gives the reward and
            // stage 15 the unlock.
            if (GameVariables.Stage > 0 && GameVariables.Stage % 5 == 0)
            {
                if (GameVariables.Stage % 10 == 0)
                {
                    Instantiate(UI_RewardGold);
                }
                else
                {
                    AudioController.Instance.PlayAudio(AudioController.Instance.effect_unlock_scene);
                    Instantiate(SceneUnlockBg);
                }
                SetBackground();
            }           

            // The same formula as in Start, applied to the new stage so the next spawn uses it.
            baseHealth = 18.5 * Math.Pow(1.57, Math.Min(GameVariables.Stage, 156)) * Math.Pow(1.17, Math.Max(GameVariables.Stage - 156, 0));
            baseGold = baseHealth * (0.02 + 0.00045 * Math.Min(GameVariables.Stage, 150));
            baseGold *= PlayerProperties.PlayerSkinPercentage[5] * GameVariables.IncreaseGoldPercent * GameVariables.AutoRewardGold * (GameVariables.Vip > 0 ? GameVariables.VipProperty[2] : 1f);

            // Boss drops: 5 to 7 diamonds every time (the int Random.Range excludes 8), 5 jewels,
            // and the higher soul chance.
            percentDiamond = 100;
            baseDiamond = Random.Range(5, 8);

            percentSoul = 10;
            baseJewel = 5;

            // Hero unlock by boss count: once IntCountBossKilledUnlockHero reaches
            // MaxBossUnlockHero, the next of the 15 unlock slots opens and the count starts over.
            if (GameVariables.IntCountBossKilledUnlockHero >= GameVariables.MaxBossUnlockHero)
            {
                if (GameVariables.UnlockIndex < 15)
                {
                    GameObject randomHero = (GameObject)Instantiate(UI_BtnHero);
                    // Like the buttons in Start, it sits at z = UnlockIndex / 3, but it appears at
                    // x = 0 without sliding.
                    randomHero.transform.position = new Vector3(0f, 0f, GameVariables.UnlockIndex / 3f);
                    randomHero.GetComponent<UI_BtnHero>().HeroID = GameVariables.UnlockIndex;
                    GameVariables.Unlocks[GameVariables.UnlockIndex] = 1;

                    // Each unlock raises the required boss count by 2. Once it reaches 21, it stays
                    // at 21.
                    GameVariables.MaxBossUnlockHero = GameVariables.MaxBossUnlockHero >= 21 ? 21 : GameVariables.MaxBossUnlockHero + 2;
                    GameVariables.IntCountBossKilledUnlockHero = 0;
                    GameVariables.UnlockIndex++;
                    // After the 15th unlock, the boss unlock UI is disabled instead of pointing to
                    // a next hero.
                    if (GameVariables.UnlockIndex < 15)
                    {
                        _UIController.SetUIIconUnlockWithBoss();
                    }
                    else
                    {
                        _UIController.DisableUnlockWithBoss();
                    }
                    // At tutorial step 8, the new button goes on the Tutorial layer before the
                    // step opens.
                    if (GameVariables.TutorialIndex == 8)
                    {
                        randomHero.layer = LayerMask.NameToLayer("Tutorial");
                        EventManager.FireOpenTutorialListener();
                    }
                }
                else
                {
                    _UIController.DisableUnlockWithBoss();
                }
            }

            _UIController.SetUITextUnlockWithBoss();

            // Progress is saved after each boss kill, once the new stage and unlock state are in
            // place.
            LifeCycleGame.instance.SaveGame();

            // Ad warnings by stage: stages 7 to 30 on multiples of 4 (8, 12 … 28), stages 31 to 60
            // on multiples of 3 (33 … 60), and stages above 60 on even numbers. Stages up to 6
            // show none.
            if (GameVariables.Stage > 6 && GameVariables.Stage < 31)
            {
                if (GameVariables.Stage % 4 == 0)
                {
                    _UIController.AdWarning();
                    Debug.Log("Show Ads");
                }
            }
            else if (GameVariables.Stage > 30 && GameVariables.Stage < 61)
            {
                if (GameVariables.Stage % 3 == 0)
                {
                    _UIController.AdWarning();
                }
            }
            else
            {
                if (GameVariables.Stage > 60)
                {
                    if (GameVariables.Stage % 2 == 0)
                    {
                        _UIController.AdWarning();
                    }
                }
            }

            // The rate prompt shows on stages 10, 15, 20 and so on, until OnUserAttemptToRate sets
            // m_Rate.
            if ((GameVariables.Stage > 5 && GameVariables.Stage % 5 == 0) && GameVariables.m_Rate == 0)
            {
                UniRate.Instance.PromptIfNetworkAvailable();
            }
        }        
        else
        {
            // Normal kill: type 0 counts as a chest. The drops are 1 diamond at a 10 % chance, no
            // jewels, and the low soul chance.
            if (TypeOfEnemy == 0)
            {
                isChest = true;
            }
            else
            {
                isChest = false;
            }
            percentDiamond = 10;
            baseDiamond = 1;
            percentSoul = 2;
            baseJewel = 0;
        }

        // trường hợp trong scene đặc biệt
        if (!isFight)
        {
            // The gold is split into coins, using a random divisor of its rounded value between 2
            // and 9, or 1 if none divides it. For baseGold 12 the choices are 2, 3, 4 and 6;
            // choosing 4 gives 4 coins of 3, and a chest triples that to 12 coins of 1. Stage 1
            // gold of 1 has no divisor, so it drops one coin of 1.
            goldDivisor.Clear();
            for (int Divisor = 2; Divisor < 10; Divisor++)
            {
                if (Mathf.RoundToInt((float)baseGold) % Divisor == 0)
                {
                    goldDivisor.Add(Divisor);
                }
            }
            int ranDivisor = goldDivisor.Count > 0 ? goldDivisor[Random.Range(0, goldDivisor.Count)] : 1;
            ranDivisor = isChest ? ranDivisor * 3 : ranDivisor;

            // The tutorial amounts overwrite the baseGold field after the divisor is picked. The
            // coins therefore split the new amount, and later kills keep it until the next stage
            // advance recomputes baseGold.
            if (GameVariables.TutorialIndex == 2)
            {
                baseGold = 6;
            }
            else if (GameVariables.TutorialIndex == 5)
            {
                baseGold = 50;
            }

            for (int index = 0; index < ranDivisor; index++)
            {
                GameObject temp = (GameObject)Instantiate(Coin);
                temp.transform.position = new Vector3(
                        TransformEnemy.position.x,
                        TransformEnemy.position.y + 3f,
                        TransformEnemy.position.z);
                temp.transform.rotation = Quaternion.identity;
                temp.GetComponent<Coin>().id = 1;
                temp.GetComponent<Coin>().TransTarget = _TransTarget;
                // Each coin carries an unrounded share, so all the coins together add up to
                // baseGold.
                temp.GetComponent<Coin>().GoldNumber = baseGold / ranDivisor;
            }

            // Jewels only drop when baseJewel is above 0, so each jewel's value baseJewel /
            // baseJewel is 1 and the division never sees 0.
            for (int index = 0; index < baseJewel; index++)
            {
                GameObject temp = (GameObject)Instantiate(Jewel);
                temp.transform.position = new Vector3(
                        TransformEnemy.position.x,
                        TransformEnemy.position.y + 3f,
                        TransformEnemy.position.z);
                temp.transform.rotation = Quaternion.identity;
                // The Coin component serves all three drops, and id picks the currency: 0 for
                // jewel, 1 for gold, 2 for diamond.
                temp.GetComponent<Coin>().id = 0;
                temp.GetComponent<Coin>().TransTarget = _TransTarget;
                temp.GetComponent<Coin>().JewelNumber = baseJewel / baseJewel;
            }

            if (GameVariables.TutorialIndex != 5)
            {
                // Random.Range(0, 100) returns 0 to 99, so < 10 is a 10 % chance and < 100 is
                // certain.
                if (Random.Range(0, 100) < percentDiamond)
                {
                    for (int index = 0; index < baseDiamond; index++)
                    {
                        GameObject temp = (GameObject)Instantiate(Diamond);
                        temp.transform.position = new Vector3(
                                TransformEnemy.position.x,
                                TransformEnemy.position.y + 3f,
                                TransformEnemy.position.z);
                        temp.transform.rotation = Quaternion.identity;
                        temp.GetComponent<Coin>().id = 2;
                        temp.GetComponent<Coin>().TransTarget = _TransTarget;
                        temp.GetComponent<Coin>().DiamondNumber = baseDiamond / baseDiamond;
                    }
                }
            }
            else
            {
                GameObject temp = (GameObject)Instantiate(Diamond);
                temp.transform.position = new Vector3(
                                TransformEnemy.position.x,
                                TransformEnemy.position.y + 3f,
                                TransformEnemy.position.z);
                temp.transform.rotation = Quaternion.identity;
                temp.GetComponent<Coin>().id = 2;
                temp.GetComponent<Coin>().TransTarget = _TransTarget;
                temp.GetComponent<Coin>().DiamondNumber = 1;
            }

            if (GameVariables.TutorialIndex != 3)
            {
                // With <= the chance is one more than the percent: 2 gives 3 in 100, and 10 gives
                // 11 in 100.
                if (Random.Range(0, 100) <= percentSoul)
                {
                    // Picks a random soul type; its index is also used as the soul's ID.
                    baseSoul = Random.Range(0, Souls.Length);
                    GameObject Soul_Clone = (GameObject)Instantiate(Souls[baseSoul]);
                    Soul_Clone.transform.position = new Vector3(
                        TransformEnemy.position.x,
                        TransformEnemy.position.y + 3f,
                        TransformEnemy.position.z);
                    Soul_Clone.transform.rotation = Quaternion.identity;
                    Soul_Clone.GetComponent<Soul>().ID = baseSoul;
                    Soul_Clone.GetComponent<Soul>().Number = 1;
                    Soul_Clone.GetComponent<Soul>().Target = TransformEnemy;
                }
            }
            else
            {
                // Tutorial step 3 always drops soul 0 with a count of 10.
                GameObject Soul_Clone = (GameObject)Instantiate(Souls[0]);
                Soul_Clone.transform.position = new Vector3(
                        TransformEnemy.position.x,
                        TransformEnemy.position.y + 3f,
                        TransformEnemy.position.z);
                Soul_Clone.transform.rotation = Quaternion.identity;
                Soul_Clone.GetComponent<Soul>().ID = 0;
                Soul_Clone.GetComponent<Soul>().Number = 10;
                Soul_Clone.GetComponent<Soul>().Target = TransformEnemy;
            }

        }
        else
        {
            // Special fight won: the stage background and UI return, the timer stops, and five
            // souls of GameVariables.BossIndex drop. FightBoss is hidden here, but SpawnEnemy sets
            // the buttons again for the next enemy.
            Instantiate(SceneSpcFinish);
            ChangeBackground(currentBGName);
            isFight = false;

            UI_Scene.SetActive(true);

            FightBoss.SetActive(false);
            LeaveScp.SetActive(false);
            LeaveBoss.SetActive(false);

            UI_Boss.SetActive(false);

            UI_Time.SetActive(false);
            UI_Time_Progress.SetActive(false);
            
            CancelInvoke("CountDownTimeBoss");

            for (int index = 0; index < 5; index++)
            {
                GameObject Soul_Clone = (GameObject)Instantiate(Souls[GameVariables.BossIndex]);
                Soul_Clone.transform.position = new Vector3(
                    TransformEnemy.position.x,
                    TransformEnemy.position.y + 3f,
                    TransformEnemy.position.z);
                Soul_Clone.transform.rotation = Quaternion.identity;
                Soul_Clone.GetComponent<Soul>().ID = GameVariables.BossIndex;
                Soul_Clone.GetComponent<Soul>().Number = 1;
                Soul_Clone.GetComponent<Soul>().Target = TransformEnemy;
            }
        }

        // Unhooking must come before IESpawn, because SpawnEnemy reassigns Enemy_Clone to the new
        // enemy.
        Enemy_Clone.GetComponent<Enemy>().OnHited -= EnemyHealthScript.OnEnemyHited;
        Enemy_Clone.GetComponent<Enemy>().OnKilled -= OnEnemyKilled;

        StartCoroutine(IESpawn());

        //Tutorial
        if ((GameVariables.TutorialIndex == 2 || GameVariables.TutorialIndex == 3 || GameVariables.TutorialIndex == 5))
        {
            // Tutorial steps 2, 3 and 5 switch the game into the Tutorial state after their forced
            // drop.
            GameManager.Instance.SetGameState(GameState.Tutorial);
        }
    }
    /// <summary>
    /// Clears the health bar, puffs smoke 1 unit above the enemy spot at sorting order 10, builds
    /// the next enemy, and keeps it hidden for 0.5 s.
    /// </summary>
    private IEnumerator IESpawn()
    {
        EnemyHealthScript.OnEnemyDeath();

        GameObject SmokeEffect_Clone = (GameObject)Instantiate(SmokeEffect, TransformEnemy.position + new Vector3(0f, 1f, 0f), Quaternion.identity);
        SmokeEffect_Clone.GetComponent<ParticleRenderer>().sortingOrder = 10;

        // SpawnEnemy runs before the wait, so Enemy_Clone already points to the new enemy when it
        // is hidden.
        SpawnEnemy();

        Enemy_Clone.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        Enemy_Clone.SetActive(true);
    }
    #endregion
    #region Thực Hiện Switch
    /// <summary>
    /// Handles the switch buttons and timer expiry with three cases: leaving a special fight,
    /// leaving a boss (which enters endless mode), or starting the boss early. Every case destroys
    /// the current enemy and ends with SpawnEnemy building the enemy for the new state.
    /// </summary>
    public void OnClickSwitch()
    {
        // Falls back to the object tagged Enemy when no enemy reference is held.
        if (Enemy_Clone == null)
        {
            Enemy_Clone = GameObject.FindGameObjectWithTag("Enemy");
        }
        Destroy(Enemy_Clone);

        if (isFight)
        {
            ChangeBackground(currentBGName);
            UI_Scene.SetActive(true);

            CancelInvoke("CountDownTimeBoss");

            isFight = false;

            // isBoss keeps its value through the special fight, so the player goes back either to
            // a fresh 30 s boss or to normal waves.
            if (isBoss)
            {
                TimeBoss = 30;
                UI_Time_Progress.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0f, 0, 1, 1);
                
                isModeEndless = false;
                isBoss = true;

                UI_Boss.SetActive(true);

                FightBoss.SetActive(false);
                LeaveBoss.SetActive(true);

                UI_Time.SetActive(true);
                UI_Time_Progress.SetActive(true);
            }
            else
            {
                // At wave 9 the boss UI and FightBoss show; at other waves both stay hidden.
                if (GameVariables.Wave == 9)
                {
                    UI_Boss.SetActive(true);
                    FightBoss.SetActive(true);
                }
                else
                {
                    UI_Boss.SetActive(false);
                    FightBoss.SetActive(false);
                }
                LeaveBoss.SetActive(false);
                UI_Time.SetActive(false);
                UI_Time_Progress.SetActive(false);
            }

        }
        else if (isBoss)
        {
            // The boss UI pulses to 1.1 scale over 8 half-second yoyo loops, about 4 s in all.
            UI_Boss.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.5f)
                .SetLoops(8, LoopType.Yoyo);

            // Leaving the boss: Wave drops from 10 back to 9, and endless mode keeps it there.
            GameVariables.Wave--;
            // TimeBoss is zeroed instead of cancelling the countdown. The next pending
            // CountDownTimeBoss tick finds it at 0, cancels itself, and, since endless mode is
            // set, hides the timer without calling back here.
            TimeBoss = 0;
            isModeEndless = true;
            isBoss = false;

            FightBoss.SetActive(true);
            LeaveBoss.SetActive(false);

            UI_Time.SetActive(false);
            UI_Time_Progress.SetActive(false);
        }
        else
        {
            // Starting the boss early: Wave goes from 9 to 10, which OnEnemyKilled treats as the
            // boss wave, and a fresh boss timer starts.
            GameVariables.Wave++;

            TimeBoss = 30;
            UI_Time_Progress.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0f, 0, 1, 1);
            isModeEndless = false;
            isBoss = true;

            FightBoss.SetActive(false);
            LeaveBoss.SetActive(true);

            UI_Time.SetActive(true);
            UI_Time_Progress.SetActive(true);
        }
        
        SpawnEnemy();
    }
    #endregion
    #region Xử Lý Đóng Băng Thời Gian
    /// <summary>
    /// Stops the boss countdown at its current value and switches the timer to the freeze font. The
    /// button hides, so it works once per boss. SpawnEnemy restores the normal font, and the
    /// countdown only restarts with the next boss spawn.
    /// </summary>
    public void FreezeTime()
    {
        UI_FreezeTime.SetActive(false);
        CancelInvoke("CountDownTimeBoss");
        UI_Time.GetComponent<tk2dTextMesh>().font = FreezeFont;
    }
    /// <summary>
    /// Runs every 0.1 s through Invoke while TimeBoss is positive. 30 s gives 300 ticks, and each
    /// tick moves the bar's clip x down by 1/300, from 0 to -1 over the full time.
    /// </summary>
    private void CountDownTimeBoss()
    {
        if (TimeBoss > 0)
        {
            TimeBoss -= 0.1f;
            // Shown rounded to one decimal, for example 29.9.
            UI_Time.GetComponent<tk2dTextMesh>().text = System.Math.Round(TimeBoss, 1).ToString();
            float temp = UI_Time_Progress.GetComponent<tk2dClippedSprite>().ClipRect.x - (1f / 300f);                    
            UI_Time_Progress.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(temp, 0f, 1f, 1f);
            Invoke("CountDownTimeBoss", 0.1f);
        }
        else
        {
            // Time is up. For a regular boss outside endless mode, OnClickSwitch leaves the boss;
            // in endless mode this only hides the timer. In a special fight, the failure scene
            // shows and OnClickSwitch returns to the stage.
            CancelInvoke("CountDownTimeBoss");
            if (!isFight)
            {
                if (!isModeEndless)
                {
                    OnClickSwitch();
                }
                UI_Time.SetActive(false);
                UI_Time_Progress.SetActive(false);
            }
            else
            {   
                Instantiate(SceneSpcFailure);
                OnClickSwitch();                
            }
        }
    }
    #endregion
}
