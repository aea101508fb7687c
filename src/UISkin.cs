/*
 * Shows one skin slot, chosen by index 0 to 5, which the player unlocks with gold and then raises
 * to level 10 with jewels. Each frame, Update recolours the button and the badge from the current
 * gold, jewels and unlock state. UpgradeSkin rewrites the level, effect, step and price labels.
 * OnClickSkinUpgrade spends the currency, changes the shared PlayerProperties arrays and then
 * calls UpgradeSkin, which Start also calls once so the labels match the saved state.
 */
using UnityEngine;

public class UISkin : MonoBehaviour
{
    
    /// <summary>
    /// Slot number that indexes PlayerSkinUnlock, PlayerSkinLevel, PlayerSkinProperty and
    /// PriceSkill; the switches below handle only 0 to 5.
    /// </summary>
    public int index;
    public UIController UIController;
    public TMPro.TextMeshPro TxtSkinName;
    public TMPro.TextMeshPro TxtSkinLevel;
    public TMPro.TextMeshPro TxtSkinDes;
    public TMPro.TextMeshPro TxtSkinIncrease;
    public TMPro.TextMeshPro TxtSkinPrice;
    public tk2dSprite IconFrame;
    public tk2dSprite BtnNormal;
    public tk2dSprite BtnActive;
    public GameObject Notifi_Skill;
    /// <summary>
    /// Gold cost to unlock each slot, indexed by index; for example, slot 0 costs 12.9 * 1000 =
    /// 12,900 gold.
    /// </summary>
    private double[] PriceSkill = { 12.9 * Util.K, 89 * Util.K, 441.3 * Util.K, 1.92 * Util.M, 7.86 * Util.M, 30.74 * Util.M };
    
    void Start()
    {
        UpgradeSkin();
    }

    void Update()
    {
        // There are three states. A locked slot (flag 0) compares gold with PriceSkill, an
        // unlocked slot below level 10 compares jewels with GetPrice, and at level 10 the badge is
        // only hidden while the sprites stay as last set.
        if (PlayerProperties.PlayerSkinUnlock[index] == 0)
        {
            if (GameVariables.Gold >= PriceSkill[index])
            {
                Notifi_Skill.SetActive(true);
                BtnNormal.SetSprite("ui_btn_green_normal");
                BtnActive.SetSprite("ui_btn_green_activity");
            }
            else
            {
                Notifi_Skill.SetActive(false);
                BtnNormal.SetSprite("ui_btn_disabled");
                BtnActive.SetSprite("ui_btn_disabled");
            }
        }
        else if (PlayerProperties.PlayerSkinLevel[index] < 10)
        {
            if (GameVariables.Jewel >= GetPrice())
            {
                Notifi_Skill.SetActive(true);
                BtnNormal.SetSprite("ui_btn_blue_normal");
                BtnActive.SetSprite("ui_btn_blue_activity");
            }
            else
            {
                Notifi_Skill.SetActive(false);
                BtnNormal.SetSprite("ui_btn_disabled");
                BtnActive.SetSprite("ui_btn_disabled");
            }
        }
        else
        {
            Notifi_Skill.SetActive(false);
        }
    }

    private void UpgradeSkin()
    {
        // TextMeshPro rich-text colour tags give the values a different colour from their
        // captions.
        TxtSkinLevel.text = "<#add8e6ff>Lv.</color> <#ffff00ff>" + PlayerProperties.PlayerSkinLevel[index] + "</color>";
        switch(index)
        {
            case 0:
                TxtSkinDes.text = "<#add8e6ff>Make damage x</color><#ffa500ff>" + PlayerProperties.PlayerSkinProperty[index] + "</color>";
                break;
            case 1:
                TxtSkinDes.text = "<#add8e6ff>Summon clone attack speed + </color><#ffa500ff>" + PlayerProperties.PlayerSkinProperty[index] + "%</color>";
                break;
            case 2:
                TxtSkinDes.text = "<#add8e6ff>Increase </color><#ffa500ff>" + PlayerProperties.PlayerSkinProperty[index] + "%</color> <#add8e6ff>critical chance</color>";
                break;
            case 3:
                TxtSkinDes.text = "<#add8e6ff>All heroes attack speed increase </color><#ffa500ff>" + PlayerProperties.PlayerSkinProperty[index] + "%</color>";
                break;
            case 4:
                TxtSkinDes.text = "<#add8e6ff>Increase </color><#ffa500ff>" + PlayerProperties.PlayerSkinProperty[index] + "%</color> <#add8e6ff>tap damage</color>";
                break;
            case 5:
                TxtSkinDes.text = "<#add8e6ff>Get </color><#ffa500ff>" + PlayerProperties.PlayerSkinProperty[index] + "%</color> <#add8e6ff>gold reward for monster</color>";
                break;
        }

        // A locked slot changes no further label here, so its price label keeps its previous text.
        if (PlayerProperties.PlayerSkinUnlock[index] == 0)
        {

        }
        else if (PlayerProperties.PlayerSkinLevel[index] < 10)
        {
            IconFrame.SetSprite("ui_icon_diamond");
            // The same step OnClickSkinUpgrade adds: 10 for slot 0, 20 for slot 3, 5 for the others.
            TxtSkinIncrease.text = "+" + (index == 0 ? 10 : index == 3 ? 20 : 5);
            // Uses the same formula as GetPrice, formatted by Util.DoubleConvert: level 3 gives
            // 2^2 * 10 = 40, shown as 40 because values under 1000 are rounded to whole numbers.
            TxtSkinPrice.text = Util.DoubleConvert(Mathf.Pow(2, (PlayerProperties.PlayerSkinLevel[index]-1))*10,2);
        }
        else
        {
            IconFrame.gameObject.transform.parent.gameObject.SetActive(false);
            TxtSkinIncrease.text = "<#2f4f4fff>MAX</color>";
            // The size grows by half of the current value, so font size 4 becomes 6; the shift on
            // the next line is likewise relative to the current position.
            TxtSkinIncrease.fontSize += TxtSkinIncrease.fontSize / 2; 
            TxtSkinIncrease.gameObject.transform.localPosition -= new Vector3(0, 0.15f,0);
        }
    }

    public void OnClickSkinUpgrade()
    {
        // Unlocking spends PriceSkill gold, sets the unlock flag and raises the level by one,
        // leaving the effect value unchanged. A slot unlocked from level 0 reaches level 1, so its
        // first jewel upgrade costs 10.
        if (PlayerProperties.PlayerSkinUnlock[index] == 0)
        {
            if (GameVariables.Gold >= PriceSkill[index])
            {
                GameVariables.Gold -= PriceSkill[index];
                PlayerProperties.PlayerSkinUnlock[index] = 1;
                PlayerProperties.PlayerSkinLevel[index]++;
                UIController.SkinUnlock();
                UpgradeSkin();
            }
            else
            {
            }
        }
        else if (GameVariables.Jewel >= GetPrice() && PlayerProperties.PlayerSkinLevel[index] < 10 )
        {
            GameVariables.Jewel -= GetPrice();
            PlayerProperties.PlayerSkinLevel[index]++;
            switch (index)
            {
                case 0:
                    PlayerProperties.PlayerSkinProperty[index] += 10; break;
                case 1:
                    PlayerProperties.PlayerSkinProperty[index] += 5; break;
                case 2:
                    PlayerProperties.PlayerSkinProperty[index] += 5; break;
                case 3:
                    PlayerProperties.PlayerSkinProperty[index] += 20; break;
                case 4:
                    PlayerProperties.PlayerSkinProperty[index] += 5; break;
                case 5:
                    PlayerProperties.PlayerSkinProperty[index] += 5; break;
            }
            // Refreshes the labels so they show the new level, the new effect and the next price.
            UpgradeSkin();
        }
    }

    private float GetPrice()
    {
        // The price doubles with each level, 2^(level-1) * 10: level 1 costs 10, level 2 costs 20
        // and level 9 costs 2560, while level 0 would give 5.
        return Mathf.Pow(2, (PlayerProperties.PlayerSkinLevel[index]-1))*10;
    }
}
