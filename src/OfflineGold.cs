/*
 * Offers an offline-gold reward based on how long the app was away. The time of the last pause or
 * quit, saved by LifeCycleGame under "OfflineGold", is compared with the current time both when
 * this object is enabled and when the app resumes. After a gap of at least one minute, the reward
 * button is shown and the panel slides in. A click turns the gap into gold and hands the result to
 * the WindowsOffline window.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class OfflineGold : MonoBehaviour
{
    public GameController _gamecontroller;
    public GameObject WindowsOffline;

    public GameObject BtnRevice;

    private DateTime currentDate;
    private DateTime oldDate;
    private TimeSpan difference;

    private void Awake()
    {
    }

    private void OnEnable()
    {
        currentDate = System.DateTime.Now;

        if (PlayerPrefs.HasKey("OfflineGold"))
        {
            // The stored string is a DateTime.ToBinary value, so it has to be turned back into a
            // long before FromBinary can restore the date.
            long temp = Convert.ToInt64(PlayerPrefsX.GetString("OfflineGold"));
            oldDate = DateTime.FromBinary(temp);
            difference = currentDate.Subtract(oldDate);

            // TotalMinutes counts every minute away: 2 hours 5 minutes gives 125.
            if (difference.TotalMinutes >= 1)
            {
                BtnRevice.SetActive(true);
                // Used with From, the tween starts at local x 0 and moves back to the current x
                // over one second.
                transform.DOLocalMoveX(0, 1.0f).From();
            }
            else
            {
                BtnRevice.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Runs only when the app returns to the foreground (statusPause is false). The pause itself is
    /// timestamped by LifeCycleGame.
    /// </summary>
    void OnApplicationPause(bool statusPause)
    {
        if(!statusPause)
        {
            currentDate = System.DateTime.Now;

            if (PlayerPrefs.HasKey("OfflineGold"))
            {
                long temp = Convert.ToInt64(PlayerPrefsX.GetString("OfflineGold"));
                oldDate = DateTime.FromBinary(temp);
                difference = currentDate.Subtract(oldDate);
            }

            if (difference.TotalMinutes >= 1)
            {
                BtnRevice.SetActive(true);
                transform.DOLocalMoveX(0, 1.0f).From();
            }
            else
            {
                BtnRevice.SetActive(false);
            }
        }
    }
    private void OnClickRevice()
    {
        // The minutes are truncated to a whole number, so a gap of under one minute gives zero and
        // opens no window.
        if((int)difference.TotalMinutes != 0)
        {
            // Example: 5 whole minutes with baseGold 20 gives 5 × 20 × 10 = 1000 gold.
            double Gold = (int)difference.TotalMinutes * _gamecontroller.baseGold * 10.0f;

            WindowsOffline.GetComponent<WindowsOffline>().gold = Gold;
            WindowsOffline.GetComponent<WindowsOffline>()._target = BtnRevice;

            WindowsOffline.SetActive(true);
        }
    }
}
