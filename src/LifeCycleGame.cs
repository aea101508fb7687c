/*
 * Keeps the game's progress in PlayerPrefs through a single object that persists across scene
 * loads. On the first launch it writes the current static values of GameVariables,
 * PlayerProperties and HeroProperties as the initial save; on later launches it copies the stored
 * values back into those static fields. LoadGame and SaveGame must use the same key and the same
 * typed getter and setter for each field. The state is saved again whenever the app is paused or
 * quit, together with a timestamp that OfflineGold reads to measure time away.
 */
using UnityEngine;
using System;


public class LifeCycleGame : MonoBehaviour
{
    /// <summary>
    /// Points to the first LifeCycleGame that ran Awake; every later copy destroys itself and
    /// leaves this reference unchanged.
    /// </summary>
    public static LifeCycleGame instance;
    private float cd;

    /// <summary>
    /// A scene that contains this object can be loaded more than once, so only the first instance
    /// survives and is kept with DontDestroyOnLoad. The load or the first save therefore runs once
    /// per app session.
    /// </summary>
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
            // If opening app first time
            if (!PlayerPrefs.HasKey("FirstSave"))
            {
                // The defaults are saved before the FirstSave flag is set, so every key LoadGame
                // reads exists from then on.
                SaveGame();
                PlayerPrefs.SetInt("FirstSave", 1);
            }
            else
            {
                LoadGame();
            }
        }
    }

    /// <summary>
    /// Pausing is true when the app goes to the background; resuming (false) needs nothing here
    /// because the static fields are still in memory.
    /// </summary>
    void OnApplicationPause(bool statusPause)
    {
        if (statusPause)
        {
            SaveGame();
            SaveTimeNow();
        }
    }

    void OnApplicationQuit()
    {
        SaveGame();
        SaveTimeNow();
    }
  
    //load game
    public void LoadGame()
    {
		// Each array getter replaces the whole static array, so after loading its length is the
		// stored length rather than the size the field was declared with.
		GameVariables.TutorialIndex = PlayerPrefsX.GetInt ("TutorialIndex");

		GameVariables.m_Rate = PlayerPrefsX.GetInt ("Rate");
		GameVariables.m_RemoveAds = PlayerPrefsX.GetInt ("Ads");
		GameVariables.Restore = PlayerPrefsX.GetInt ("Restore");

        GameVariables.Stage = PlayerPrefsX.GetInt("Stage");
        GameVariables.Wave = PlayerPrefsX.GetInt("Wave");

        GameVariables.Gold = PlayerPrefsX.GetDouble("Gold");
        GameVariables.Jewel = PlayerPrefsX.GetDouble("Jewel");
        GameVariables.Diamond = PlayerPrefsX.GetDouble("Diamond");

        GameVariables.Vip = PlayerPrefsX.GetInt("Vip");

        GameVariables.AutoTime = PlayerPrefsX.GetIntArray("AutoTime");

        GameVariables.UnlockIndex = PlayerPrefsX.GetInt("UnlockIndex");
        GameVariables.Unlocks = PlayerPrefsX.GetIntArray("Unlocks");

        GameVariables.VipProperty = PlayerPrefsX.GetFloatArray("VipProperty");

        GameVariables.BossFight = PlayerPrefsX.GetInt("BossFight");
        GameVariables.DaySave = PlayerPrefsX.GetInt("DaySave");
        GameVariables.NormalTime = PlayerPrefsX.GetInt("NormalTime");
        GameVariables.SpecialTime = PlayerPrefsX.GetInt("SpecialTime");

        GameVariables.Achivement = PlayerPrefsX.GetDoubleArray("Achivement");
        GameVariables.MonsterKilled = PlayerPrefsX.GetInt("MonsterKilled");
        GameVariables.BossKilled = PlayerPrefsX.GetInt("BossKilled");
        GameVariables.TapCount = PlayerPrefsX.GetInt("TapCount");
        GameVariables.TapAngel = PlayerPrefsX.GetInt("TapAngel");

        GameVariables.MaxBossUnlockHero = PlayerPrefsX.GetInt("MaxBossUnlockHero");
        GameVariables.IntCountBossKilledUnlockHero = PlayerPrefsX.GetInt("IntCountBossKilledUnlockHero");

        PlayerProperties.isAuto = PlayerPrefsX.GetBool("isAuto");
        PlayerProperties.PlayerLevel = PlayerPrefsX.GetDouble("PlayerLevel");
        PlayerProperties.PlayerSkinUnlock = PlayerPrefsX.GetIntArray("PlayerSkinUnlock");
        PlayerProperties.PlayerSkinLevel = PlayerPrefsX.GetIntArray("PlayerSkinLevel");
        PlayerProperties.PlayerSkinTime = PlayerPrefsX.GetIntArray("PlayerSkinTime");
        PlayerProperties.PlayerSkinProperty = PlayerPrefsX.GetIntArray("PlayerSkinProperty");

		HeroProperties.HeroLevel = PlayerPrefsX.GetIntArray("HeroLevel");
		HeroProperties.HeroUnlock = PlayerPrefsX.GetIntArray("HeroUnlock");

		HeroProperties.HeroArmyRank = PlayerPrefsX.GetIntArray ("HeroArmyRank");
		HeroProperties.HeroStarArmyRank = PlayerPrefsX.GetIntArray ("HeroStarArmyRank");
		HeroProperties.HeroArmyRankDamage = PlayerPrefsX.GetFloatArray ("HeroArmyRankDamage");

		HeroProperties.HeroSoul = PlayerPrefsX.GetIntArray ("HeroSoul");

		HeroProperties.HeroItem = PlayerPrefsX.GetIntArray ("HeroItem");

	}

    //save game
    public void SaveGame()
    {
        if(!PlayerPrefs.HasKey("Achivement"))
        {
            for(int i = 0; i < GameVariables.Achivement.Length; i++)
            {
                Debug.Log("Set: " + GameVariables.Achivement[i]);
            }
        }

		// The set calls mirror the get calls in LoadGame; a new saved field needs a matching pair,
		// with the same key string, in both methods.
		PlayerPrefsX.SetInt ("TutorialIndex", GameVariables.TutorialIndex);
	
		PlayerPrefsX.SetInt("Rate", GameVariables.m_Rate);
		PlayerPrefsX.SetInt("Ads", GameVariables.m_RemoveAds);
		PlayerPrefsX.SetInt("Restore", GameVariables.Restore);

        PlayerPrefsX.SetInt("Stage", GameVariables.Stage);
        PlayerPrefsX.SetInt("Wave", GameVariables.Wave);

        PlayerPrefsX.SetDouble("Gold", GameVariables.Gold);
        PlayerPrefsX.SetDouble("Jewel", GameVariables.Jewel);
        PlayerPrefsX.SetDouble("Diamond", GameVariables.Diamond);

        PlayerPrefsX.SetInt("Vip", GameVariables.Vip);

        PlayerPrefsX.SetIntArray("AutoTime", GameVariables.AutoTime);

        PlayerPrefsX.SetInt("UnlockIndex", GameVariables.UnlockIndex);
        PlayerPrefsX.SetIntArray("Unlocks", GameVariables.Unlocks);

        PlayerPrefsX.SetFloatArray("VipProperty", GameVariables.VipProperty);

        PlayerPrefsX.SetInt("BossFight", GameVariables.BossFight);
        PlayerPrefsX.SetInt("NormalTime", GameVariables.NormalTime);
        PlayerPrefsX.SetInt("SpecialTime", GameVariables.SpecialTime);

        // The achievement targets are kept as doubles because Notification compares them with
        // double values such as Gold and PlayerLevel.
        PlayerPrefsX.SetDoubleArray("Achivement", GameVariables.Achivement);
        PlayerPrefsX.SetInt("MonsterKilled", GameVariables.MonsterKilled);
        PlayerPrefsX.SetInt("BossKilled", GameVariables.BossKilled);
        PlayerPrefsX.SetInt("TapCount", GameVariables.TapCount);
        PlayerPrefsX.SetInt("TapAngel", GameVariables.TapAngel);

        PlayerPrefsX.SetInt("MaxBossUnlockHero", GameVariables.MaxBossUnlockHero);
        PlayerPrefsX.SetInt("IntCountBossKilledUnlockHero", GameVariables.IntCountBossKilledUnlockHero);

        // PlayerSkinProperty is saved and loaded as well, so the defaults in PlayerProperties
        // apply only until the first save has been made.
        PlayerPrefsX.SetBool("isAuto", PlayerProperties.isAuto);
        PlayerPrefsX.SetDouble("PlayerLevel", PlayerProperties.PlayerLevel);
        PlayerPrefsX.SetIntArray("PlayerSkinUnlock", PlayerProperties.PlayerSkinUnlock);
        PlayerPrefsX.SetIntArray("PlayerSkinLevel", PlayerProperties.PlayerSkinLevel);
        PlayerPrefsX.SetIntArray("PlayerSkinTime", PlayerProperties.PlayerSkinTime);
        PlayerPrefsX.SetIntArray("PlayerSkinProperty", PlayerProperties.PlayerSkinProperty);

		PlayerPrefsX.SetIntArray("HeroLevel", HeroProperties.HeroLevel);
		PlayerPrefsX.SetIntArray("HeroUnlock", HeroProperties.HeroUnlock);

		PlayerPrefsX.SetIntArray ("HeroArmyRank", HeroProperties.HeroArmyRank);
		PlayerPrefsX.SetIntArray ("HeroStarArmyRank", HeroProperties.HeroStarArmyRank);
		PlayerPrefsX.SetFloatArray ("HeroArmyRankDamage", HeroProperties.HeroArmyRankDamage);

		PlayerPrefsX.SetIntArray ("HeroSoul", HeroProperties.HeroSoul);

		PlayerPrefsX.SetIntArray ("HeroItem", HeroProperties.HeroItem);

        if (PlayerPrefs.HasKey("Achivement"))
        {
            for (int i = 0; i < PlayerPrefsX.GetDoubleArray("Achivement").Length; i++)
            {
            }
        }
    }

    /// <summary>
    /// DateTime.ToBinary packs the local time's ticks and kind into a single long, stored as a
    /// decimal string. OfflineGold parses it back with Convert.ToInt64 and DateTime.FromBinary, so
    /// both sides must keep this format.
    /// </summary>
    void SaveTimeNow()
    {
        PlayerPrefsX.SetString("OfflineGold", DateTime.Now.ToBinary().ToString());
    }
  
}
