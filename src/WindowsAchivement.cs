/*
 * Shows nine achievements, each a progress value set against a threshold stored at the same index
 * of GameVariables.Achivement. OnEnable sums all hero levels into HeroesLevel, then fills buttons
 * and labels before the content pops in. Each OnClickAchivement method checks its own condition
 * again, raises the threshold, refreshes the buttons and labels and spawns jewels as the reward.
 * Closing shrinks the content, then deactivates the window and restores its scale.
 */
using DG.Tweening;
using UnityEngine;

public class WindowsAchivement : MonoBehaviour
{

    public GameController _gamecontroller;
    public GameObject Jewel;
    public GameObject Content;
    public TMPro.TextMeshPro[] TxtDesc;

    public TMPro.TextMeshPro[] TxtMission;

    public tk2dSprite[] BtnReward;

    /// <summary>
    /// Sum of every hero's level. It is computed only in OnEnable, so it stays fixed while the
    /// window is open.
    /// </summary>
    int HeroesLevel;

    void OnEnable()
    {
        HeroesLevel = 0;
        AudioController.Instance.PlayAudio(AudioController.Instance.effect_open_windows);
        // Reads the whole HeroLevel array; with heroes at levels 5, 10 and 20 the total is 35.
        for (int i = 0; i < HeroProperties.HeroLevel.Length; i++)
        {
            HeroesLevel += HeroProperties.HeroLevel[i];
        }
        SetButtonReward();
        SetDescription();
        SetMission();
        // DOScale with From starts at zero and grows to the current scale with an OutBack
        // overshoot.
        Content.transform.DOScale(Vector3.zero, 0.25f).From().SetEase(Ease.OutBack, 3);
    }

    void SetDescription()
    {
        TxtDesc[0].text = "Complete level";
        TxtDesc[1].text = "Monster Killed";
        TxtDesc[2].text = "Boss Killed";
        TxtDesc[3].text = "Total Tap";
        TxtDesc[4].text = "Collect Coin";
        TxtDesc[5].text = "Attack Damage";
        TxtDesc[6].text = "Player Level";
        TxtDesc[7].text = "Heroes Level";
        TxtDesc[8].text = "Tap Angel";
    }

    void SetMission()
    {
        // Each row reads current / target; rows 3 to 5 go through Util.DoubleConvert, so 25,000
        // taps against 26,000 read 25K / 26K.
        TxtMission[0].text = GameVariables.Stage + " / " + GameVariables.Achivement[0];
        TxtMission[1].text = GameVariables.MonsterKilled + " / " + GameVariables.Achivement[1];
        TxtMission[2].text = GameVariables.BossKilled + " / " + GameVariables.Achivement[2];
        TxtMission[3].text = Util.DoubleConvert(GameVariables.TapCount, 2) + " / " + Util.DoubleConvert(GameVariables.Achivement[3], 2);
        TxtMission[4].text = Util.DoubleConvert(GameVariables.Gold, 2) + " / " + Util.DoubleConvert(GameVariables.Achivement[4], 2);
        TxtMission[5].text = Util.DoubleConvert(PlayerProperties.PlayerDamage, 2) + " / " + Util.DoubleConvert(GameVariables.Achivement[5], 2);
        TxtMission[6].text = PlayerProperties.PlayerLevel + " / " + GameVariables.Achivement[6];
        TxtMission[7].text = HeroesLevel + " / " + GameVariables.Achivement[7];
        TxtMission[8].text = GameVariables.TapAngel + " / " + GameVariables.Achivement[8];
    }

    void SetButtonReward()
    {
        // A button is green once its progress is greater than or equal to the threshold, and grey
        // otherwise; index i of BtnReward matches index i of Achivement.
        if (GameVariables.Stage >= GameVariables.Achivement[0])
        {
            BtnReward[0].SetSprite("ui_btn_green_normal");
        }
        else
        {
            BtnReward[0].SetSprite("ui_btn_disabled");
        }

        if (GameVariables.MonsterKilled >= GameVariables.Achivement[1])
        {
            BtnReward[1].SetSprite("ui_btn_green_normal");
        }
        else
        {
            BtnReward[1].SetSprite("ui_btn_disabled");
        }

        if (GameVariables.BossKilled >= GameVariables.Achivement[2])
        {
            BtnReward[2].SetSprite("ui_btn_green_normal");
        }
        else
        {
            BtnReward[2].SetSprite("ui_btn_disabled");
        }

        if (GameVariables.TapCount >= GameVariables.Achivement[3])
        {
            BtnReward[3].SetSprite("ui_btn_green_normal");
        }
        else
        {
            BtnReward[3].SetSprite("ui_btn_disabled");
        }

        if (GameVariables.Gold >= GameVariables.Achivement[4])
        {
            BtnReward[4].SetSprite("ui_btn_green_normal");
        }
        else
        {
            BtnReward[4].SetSprite("ui_btn_disabled");
        }

        if (PlayerProperties.PlayerDamage >= GameVariables.Achivement[5])
        {
            BtnReward[5].SetSprite("ui_btn_green_normal");
        }
        else
        {
            BtnReward[5].SetSprite("ui_btn_disabled");
        }

        if (PlayerProperties.PlayerLevel >= GameVariables.Achivement[6])
        {
            BtnReward[6].SetSprite("ui_btn_green_normal");
        }
        else
        {
            BtnReward[6].SetSprite("ui_btn_disabled");
        }

        if (HeroesLevel >= GameVariables.Achivement[7])
        {
            BtnReward[7].SetSprite("ui_btn_green_normal");
        }
        else
        {
            BtnReward[7].SetSprite("ui_btn_disabled");
        }

        if (GameVariables.TapAngel >= GameVariables.Achivement[8])
        {
            BtnReward[8].SetSprite("ui_btn_green_normal");
        }
        else
        {
            BtnReward[8].SetSprite("ui_btn_disabled");
        }
    }

    /// <summary>
    /// Plays the close sound, then shrinks the content; the window is deactivated only when the
    /// tween completes.
    /// </summary>
    public void OnClickClose()
    {
        AudioController.Instance.PlayAudio(AudioController.Instance.effect_close_windows);
        Content.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(OnCompleteZoomOut);
    }

    void OnCompleteZoomOut()
    {
        gameObject.SetActive(false);
        // The scale goes back to one because OnEnable tweens From zero to the current scale; left
        // at zero, the next opening would stay invisible.
        Content.transform.localScale = Vector3.one;
    }

    public void OnClickAchivement1()
    {
        // This repeats the button's condition so a grey button cannot pay out. Raising the
        // threshold by 10 turns a claimed button grey again: stage 12 against 10 becomes 12
        // against 20.
        if (GameVariables.Stage >= GameVariables.Achivement[0])
        {
            GameVariables.Achivement[0] += 10;
            SetButtonReward();
            SetDescription();
            SetMission();
            SpawnJewel();
        }
    }

    public void OnClickAchivement2()
    {
        if (GameVariables.MonsterKilled >= GameVariables.Achivement[1])
        {
            // This threshold and those of rows 4 and 5 grow by multiplication, so 100 becomes 300
            // and then 900; the others grow by a fixed amount.
            GameVariables.Achivement[1] *= 3;
            SetButtonReward();
            SetDescription();
            SetMission();
            SpawnJewel();
        }
    }

    public void OnClickAchivement3()
    {
        if (GameVariables.BossKilled >= GameVariables.Achivement[2])
        {
            GameVariables.Achivement[2] += 10;
            SetButtonReward();
            SetDescription();
            SetMission();
            SpawnJewel();
        }
    }

    public void OnClickAchivement4()
    {
        if (GameVariables.TapCount >= GameVariables.Achivement[3])
        {
            // The tap target steps by 1000, so 1000 becomes 2000 after a claim.
            GameVariables.Achivement[3] += 1000;
            SetButtonReward();
            SetDescription();
            SetMission();
            SpawnJewel();
        }
    }

    public void OnClickAchivement5()
    {
        if (GameVariables.Gold >= GameVariables.Achivement[4])
        {
            GameVariables.Achivement[4] *= 10;
            SetButtonReward();
            SetDescription();
            SetMission();
            SpawnJewel();
        }
    }

    public void OnClickAchivement6()
    {
        if (PlayerProperties.PlayerDamage >= GameVariables.Achivement[5])
        {
            GameVariables.Achivement[5] *= 10;
            SetButtonReward();
            SetDescription();
            SetMission();
            SpawnJewel();
        }
    }

    public void OnClickAchivement7()
    {
        if (PlayerProperties.PlayerLevel >= GameVariables.Achivement[6])
        {
            GameVariables.Achivement[6] += 10;
            SetButtonReward();
            SetDescription();
            SetMission();
            SpawnJewel();
        }
    }

    public void OnClickAchivement8()
    {
        // HeroesLevel is not recomputed after a claim, so this row keeps the sum taken when the
        // window opened.
        if (HeroesLevel >= GameVariables.Achivement[7])
        {
            GameVariables.Achivement[7] += 50;
            SetButtonReward();
            SetDescription();
            SetMission();
            SpawnJewel();
        }
    }

    public void OnClickAchivement9()
    {
        if (GameVariables.TapAngel >= GameVariables.Achivement[8])
        {
            GameVariables.Achivement[8] += 10;
            SetButtonReward();
            SetDescription();
            SetMission();
            SpawnJewel();
        }
    }

    /// <summary>
    /// Spawns 10 jewel pickups at the world origin, each carrying 1 jewel and given the
    /// controller's _TransTarget, for 10 jewels per claim.
    /// </summary>
    void SpawnJewel()
    {
        int soLuong = 10;
        for (int i = 0; i < soLuong; i++)
        {
            var clone = Instantiate(Jewel) as GameObject;
            clone.transform.position = Vector3.zero;
            clone.transform.rotation = Quaternion.identity;
            clone.GetComponent<Coin>().id = 0;
            clone.GetComponent<Coin>().TransTarget = _gamecontroller._TransTarget;
            clone.GetComponent<Coin>().JewelNumber = 1;
        }
    }
}
