/*
 * Starts a boss fight from a UI button by spending a free boss-fight charge, or else a VIP charge,
 * and spawns the boss with health scaled by stage.
 */
using UnityEngine;
using System;

public class UIBoss : MonoBehaviour
{
    public int _Stage;
    public GameController _GameController;
    public UIController _UIController;
    public GameObject SceneSpcBg;
    public string BGName;
    public int EnemyID;
    private int[] bossMultiplier = { 2, 4, 6, 7, 10 };

    public void OnClickFight(tk2dUIItem uiitem)
    {
        if (GameVariables.BossFight > 0 || (int)GameVariables.VipProperty[1] > 0)
        {
            // A click during a running fight is ignored and spends no charge.
            if (!_GameController.isFight)
            {
                // Free charges are used up before any VIP charge.
                if (GameVariables.BossFight > 0)
                    GameVariables.BossFight--;
                else
                    GameVariables.VipProperty[1]--;

                Instantiate(SceneSpcBg);
                _GameController.ChangeBackground("scene_gongdian");
                _GameController.SpawnEnemyBoss(EnemyID, Calc_EnemyHealth());
                _UIController.onClickOutSlider();
                GameVariables.BossIndex = uiitem.gameObject.GetComponent<Index>().index;
            }
        }
    }

    double Calc_EnemyHealth()
    {
        double _health = 18.5 * Math.Pow(1.57, Math.Min(_Stage, 156)) * Math.Pow(1.17, Math.Max(_Stage - 156, 0));
        // Health grows 1.57x per stage up to 156, then 1.17x per stage; _Stage % 5 picks the
        // multiplier, so stage 7 uses 6, and VIP players get a further factor.
        return _health * bossMultiplier[_Stage % 5] * ((GameVariables.Vip > 0) ? GameVariables.VipProperty[4] : 1);
    }
}
