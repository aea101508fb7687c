/*
 * Drives the red-dot notification markers on each frame. The achievement marker is switched on
 * when any tracked counter reaches its target. The slider, player and hero markers then mirror
 * different index ranges of AllNotifi. They work as summaries: each one is shown when any entry in
 * its range is active.
 */
using UnityEngine;

public class Notification : MonoBehaviour
{
    public GameObject NotifiAchieve;

    public GameObject NotifiSlider;

    public GameObject NotifiPlayer;
    public GameObject NotifiHero;
    public GameObject NotifiReward;

    public GameObject[] AllNotifi;

    /// <summary>
    /// The hero levels are summed once in Start, so the value used for the achievement check stays
    /// fixed for as long as this component lives.
    /// </summary>
    private int HeroesLevel;
    void Start()
    {
        for (int i = 0; i < HeroProperties.HeroLevel.Length; i++)
        {
            HeroesLevel += HeroProperties.HeroLevel[i];
        }
    }
    void Update()
    {
        Notifi_Achieve();
        CheckNotifiSlider();
        CheckNotifiHero();
        CheckNotifiPlayer();
    }

    void Notifi_Achieve()
    {
        // Index k of Achivement is the target for the k-th counter listed here, so the array needs
        // at least nine entries. Reaching a single target is enough to show the marker.
        if (GameVariables.Stage >= GameVariables.Achivement[0] ||
            GameVariables.MonsterKilled >= GameVariables.Achivement[1] ||
            GameVariables.BossKilled >= GameVariables.Achivement[2] ||
            GameVariables.TapCount >= GameVariables.Achivement[3] ||
            GameVariables.Gold >= GameVariables.Achivement[4] ||
            PlayerProperties.PlayerDamage >= GameVariables.Achivement[5] ||
            PlayerProperties.PlayerLevel >= GameVariables.Achivement[6] ||
            HeroesLevel >= GameVariables.Achivement[7] ||
            GameVariables.TapAngel >= GameVariables.Achivement[8]
        )
        {
            NotifiAchieve.SetActive(true);
        }
        else
        {
            NotifiAchieve.SetActive(false);
        }
    }
    /// <summary>
    /// Shows the slider marker if any entry in AllNotifi is active; the break stops the loop from
    /// switching it off again at a later inactive entry. If AllNotifi is empty, the marker keeps
    /// its previous state.
    /// </summary>
    void CheckNotifiSlider()
    {
        foreach (GameObject notifi in AllNotifi)
        {
            if (notifi.activeSelf)
            {
                NotifiSlider.SetActive(true);
                break;
            }
            else
            {
                NotifiSlider.SetActive(false);
            }
        }       
    }

    void CheckNotifiPlayer()
    {
        // Entries 2 to 8 belong to the player marker, so AllNotifi needs at least nine entries.
        for (int i = 2; i < 9; i++)
        {
            if (AllNotifi[i].activeSelf)
            {
                NotifiPlayer.SetActive(true);
                break;
            }
            else
            {
                NotifiPlayer.SetActive(false);
            }
        }
    }
    void CheckNotifiHero()
    {
        // Every entry from index 9 to the end of the array belongs to the hero marker.
        for (int i = 9; i < AllNotifi.Length; i++)
        {
            if (AllNotifi[i].activeSelf)
            {
                NotifiHero.SetActive(true);
                break;
            }
            else
            {
                NotifiHero.SetActive(false);
            }
        }
    }
}
