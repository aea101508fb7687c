/*
 * Runs the hero character's attacks and timed skills. During play, each tap or click that hits no
 * 3D collider, or an automatic timer when isAuto is on, calls Attack. Attack plays the next of
 * four attack animations, plays a sound and damages the current enemy. A Spine "attack" event
 * spawns a sword effect that matches the animation, and finishing any animation returns to the
 * idle loop. The skill coroutines temporarily change the shared multipliers in PlayerProperties,
 * which the damage and crit calculations read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;
using Spine.Unity;

public class Player : MonoBehaviour
{
	/// <summary>
	/// Shared by all Player instances, including the skill clone, so each of them hits the same
	/// enemy. When it is null, attacks still play but deal no damage.
	/// </summary>
	public static Enemy EnemyScript;

    public GameObject PlayerClone;
    public GameObject BuffLevel;
    public GameObject BuffBlue;
    public GameObject BuffRed;
    public GameObject BuffYellow;
    public GameObject TapEffect;
    public SkeletonAnimation skeletonAnimation;
    public GameObject AirBlade;
    public GameObject HP;
    public TalkShow talkshow;

    /// <summary>
    /// Each flag is true for as long as the matching Skin_N coroutine is running.
    /// </summary>
    public bool[] SkillActive = new bool[6];

    private readonly string[] AnimationName = { "dung im", "attack_1", "attack_2", "attack_3", "attack_4" };

    /// <summary>
    /// Ranges from 1 to 4, so attacks cycle through attack_1 to attack_4 and never select the idle
    /// animation at index 0.
    /// </summary>
    private int indexAnimation = 1;
    private string currentAnimationName;
    private float timeAttack = 0.0f;
    private bool isTutorial = false;

    private static Dictionary<string, int> hn;



	void Start () 
	{       
        // These handlers stay subscribed for the lifetime of the Spine state.
        skeletonAnimation.state.Event += onAnimationEvent;
        skeletonAnimation.state.Complete += AnimationComplete;
	}
	
	void Update () 
	{
        if (GameManager.Instance.gameState == GameState.Game)
        {
            if(!PlayerProperties.isAuto)
            {
                if (Input.touches.Length > 0)
                {
                    Touch touch = Input.GetTouch(0);
                    if (touch.phase == TouchPhase.Began)
                    {
                        Ray TouchRay = Camera.main.ScreenPointToRay(touch.position);
                        RaycastHit _hit;

                        // A touch that lands on a 3D collider is left to that object and is not
                        // counted as an attack.
                        if (!Physics.Raycast(TouchRay, out _hit))
                        {
                            GameVariables.TapCount++;
                            Vector3 pos = Camera.main.ScreenToWorldPoint(touch.position);
                            pos.z = 0.0f;
                            Instantiate(TapEffect, pos, Quaternion.identity);
                            // Random.Range with int arguments returns 0 to 99, so a roll at or
                            // below the threshold is a crit. With both multipliers at 1 the
                            // threshold is 2.0, so rolls 0, 1 and 2 crit, which is 3 in 100. A
                            // crit multiplies the damage by a random value from 3.5 to 10.
                            if (UnityEngine.Random.Range(0, 100) > 2.0f * PlayerProperties.PlayerSkinPercentage[2] * PlayerProperties.PlayerCritPercent)
                            {
                                Attack(GetDamagePlayer() + GetDamagePercentDPS());
                            }
                            else
                            {
                                Attack((GetDamagePlayer() + GetDamagePercentDPS()) * UnityEngine.Random.Range(3.5f, 10.0f));
                            }
                        }
                    }
                }
                else if (Input.GetMouseButtonDown(0))
                {
                    // Mouse input is checked only when there are no touches, so a single tap on a
                    // device is never counted twice.
                    RaycastHit _hit;
                    Ray TouchRay = Camera.main.ScreenPointToRay(Input.mousePosition);

                    if (!Physics.Raycast(TouchRay, out _hit))
                    {
                        GameVariables.TapCount++;
                        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        pos.z = 0.0f;
                        Instantiate(TapEffect, pos, Quaternion.identity);
                        if (UnityEngine.Random.Range(0, 100) > 2.0f * PlayerProperties.PlayerSkinPercentage[2] * PlayerProperties.PlayerCritPercent)
                        {
                            Attack(GetDamagePlayer() + GetDamagePercentDPS());
                        }
                        else
                        {
                            Attack((GetDamagePlayer() + GetDamagePercentDPS()) * UnityEngine.Random.Range(3.5f, 10.0f));
                        }
                    }
                }
            }
            else
            {
                // At most one automatic attack happens per frame, and resetting to zero drops the
                // remainder. At 60 fps, for example, an attack fires every seventh frame.
                timeAttack += Time.deltaTime;
                if (timeAttack > 0.1f)
                {
                    timeAttack = 0.0f;
                    if (UnityEngine.Random.Range(0, 100) > 2.0f * PlayerProperties.PlayerSkinPercentage[2] * PlayerProperties.PlayerCritPercent)
                    {
                        Attack(GetDamagePlayer() + GetDamagePercentDPS());
                    }
                    else
                    {
                        Attack((GetDamagePlayer() + GetDamagePercentDPS()) * UnityEngine.Random.Range(3.5f, 10.0f));
                    }
                }
            }
        }
        else
        {
            // Outside the Game state, a click only dismisses the tutorial talk box.
            if (Input.GetMouseButtonDown(0))
            {
                //Tutorial
               talkshow.DOOut();
            }
        }
    }

    /// <summary>
    /// When you click or auto attack... player attack
    /// </summary>
    /// <param name="mDamage"></param>
    void Attack(double mDamage)
    {
        if (GameVariables.TutorialIndex == 1)
        {
            EventManager.FireCloseTutorialListener();
        }

        // AnimationName[indexAnimation] is read anew each time, so the chosen name always follows
        // the current index.
        string str = AnimationName[indexAnimation];
        while (currentAnimationName == str)
        {
            str = AnimationName[indexAnimation];
        }

        currentAnimationName = str;
        skeletonAnimation.state.SetAnimation(0, str, false);

        AudioController.Instance.PlayAudio(AudioController.Instance.effect_player_attack[indexAnimation - 1]);

        // The sound index is indexAnimation minus one, taken before the increment, so it spans 0
        // to 3 and effect_player_attack needs four entries.
        indexAnimation++;
        if (indexAnimation > 4)
        {
            indexAnimation = 1;
        }

        if (EnemyScript != null)
        {
            // The type argument is 1 here, while projectiles pass 2.
            EnemyScript.EnemyHit(1, mDamage);
        }
    }

    //when you click attack ... sword run
    void onAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        string eventName = e.ToString();
        if (eventName == "attack")
        {
            // The blade plays the kiem animation that matches the string form of the state. If no
            // case matches, the clone keeps its default animation. In either case it is removed
            // after one second.
            GameObject Clone = Instantiate(AirBlade, transform.position, Quaternion.identity) as GameObject;
            switch (state.ToString())
            {
                case "attack_1":
                    Clone.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "kiem 1", false);
                    break;
                case "attack_2":
                    Clone.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "kiem 2", false);
                    break;
                case "attack_3":
                    Clone.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "kiem 3", false);
                    break;
                case "attack_4":
                    Clone.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "kiem 4", false);
                    break;
            }
            Destroy(Clone, 1.0f);
        }
    }


    void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
    {
        // Every finished animation returns track 0 to the looping idle animation,
        // AnimationName[0].
        skeletonAnimation.state.SetAnimation(0, AnimationName[0], true);
    }

    public IEnumerator Buff_Level()
    {
        AudioController.Instance.PlayAudio(AudioController.Instance.effect_hero_upgrade);

        GameObject BuffLevel_Clone = Instantiate(BuffLevel) as GameObject;
        BuffLevel_Clone.transform.parent = transform;
        // The effect is parented first so that the local offset puts it 0.75 units above the
        // player.
        BuffLevel_Clone.transform.localPosition = Vector3.zero + new Vector3(0.0f, 0.75f, 0.0f);
        BuffLevel_Clone.transform.rotation = Quaternion.identity;

        yield return new WaitForSeconds(0.55f);

        Destroy(BuffLevel_Clone);
    }

    public IEnumerator Skin_1()
    {
        //Super mode
        
        SkillActive[0] = true;
        transform.localScale = new Vector3(3.0f, 3.0f, 3.0f);
        yield return new WaitForSeconds(0.1f);
        // Strikes once after 0.1 s at the normal damage times PlayerSkinProperty[0]; with the
        // default of 10 this is ten times a normal tap, before any crit roll.
        Attack((GetDamagePlayer() + GetDamagePercentDPS()) * PlayerProperties.PlayerSkinProperty[0]);
        yield return new WaitForSeconds(1.0f);
        transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        SkillActive[0] = false;
    }

    public IEnumerator Skin_2()
    {
        //enemy Hit

       
        SkillActive[1] = true;
        GameObject Clone = Instantiate(PlayerClone) as GameObject;
        Clone.transform.position = transform.position;
        Clone.transform.rotation = Quaternion.identity;
        Tweener x = Clone.transform.DOLocalMoveY(transform.position.y + 1, 0.25f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(x.Duration());
        // Each of the 260 loop passes is one clone attack. With PlayerSkinProperty[1] at 5, the
        // wait is 0.1 − 0.005 = 0.095 s, so the skill lasts about 24.7 s plus the 0.25 s rise. The
        // damage comes from this player's values, not from the clone.
        float time = 20.0f * 13.0f;
        while (time > 0)
        {
            time -= 1.0f;
            Clone.GetComponent<Player>().Attack(GetDamagePlayer() + GetDamagePercentDPS());
            yield return new WaitForSeconds(0.1f - (0.1f * PlayerProperties.PlayerSkinProperty[1]) / 100.0f);
        }
        SkillActive[1] = false;
        Destroy(Clone);
    }
    public IEnumerator  Skin_3()
    {
        //Blue
        
        PlayerProperties.PlayerSkinPercentage[2] += PlayerProperties.PlayerSkinProperty[2] / 100.0f;
        // PlayerSkinPercentage[2] scales the crit threshold. With the default property of 5 it
        // rises to 1.05, giving a threshold of 2.1, which still lets only rolls 0 to 2 crit
        // because the roll is a whole number.
        SkillActive[2] = true;
        BuffBlue.SetActive(true);

        yield return new WaitForSeconds(30.0f);

        BuffBlue.SetActive(false);
        SkillActive[2] = false;
        // The value is reset to 1.0 rather than having the bonus subtracted, so when activations
        // overlap, the first one to end removes the bonus for all of them.
        PlayerProperties.PlayerSkinPercentage[2] = 1.0f;
    }
    public IEnumerator Skin_4()
    {
        //Green
        
        PlayerProperties.PlayerSkinPercentage[3] += PlayerProperties.PlayerSkinProperty[3] / 100.0f;
        // Raises PlayerSkinPercentage[3] by the skill property for 30 seconds and then resets it
        // to 1.0.
        SkillActive[3] = true;

        yield return new WaitForSeconds(30.0f);

        SkillActive[3] = false;
        PlayerProperties.PlayerSkinPercentage[3] = 1.0f;
    }
    public IEnumerator Skin_5()
    {
        //Red
        
        PlayerProperties.PlayerSkinPercentage[4] += PlayerProperties.PlayerSkinProperty[4] / 100.0f;
        // PlayerSkinPercentage[4] multiplies GetDamagePlayer, so the default property of 5 gives
        // 5% more tap damage for 30 seconds.
        SkillActive[4] = true;

        BuffRed.SetActive(true);

        yield return new WaitForSeconds(30.0f);

        BuffRed.SetActive(false);
        SkillActive[4] = false;
        PlayerProperties.PlayerSkinPercentage[4] = 1.0f;
    }
    public IEnumerator Skin_6()
    {
        //Gold
        PlayerProperties.PlayerSkinPercentage[5] += PlayerProperties.PlayerSkinProperty[5] / 100.0f;
        // Raises PlayerSkinPercentage[5] for 30 seconds and shows the yellow buff in the meantime.
        SkillActive[5] = true;

        BuffYellow.SetActive(true);

        yield return new WaitForSeconds(30.0f);

        BuffYellow.SetActive(false);
        SkillActive[5] = false;
        PlayerProperties.PlayerSkinPercentage[5] = 1.0f;
    }


    /// <summary>
    /// Each PlaySkin method starts its coroutine on this component, so the skill stops early if the
    /// object is disabled.
    /// </summary>
    public void PlaySkin1()
    {
        StartCoroutine(Skin_1());
    }
    public void PlaySkin2()
    {
        StartCoroutine(Skin_2());
    }
    public void PlaySkin3()
    {
        StartCoroutine(Skin_3());
    }
    public void PlaySkin4()
    {
        StartCoroutine(Skin_4());
    }
    public void PlaySkin5()
    {
        StartCoroutine(Skin_5());
    }
    public void PlaySkin6()
    {
        StartCoroutine(Skin_6());
    }

    double GetDamagePlayer()
    {
        // All three factors default to 1.0, so unless a buff is active the damage equals
        // PlayerDamage.
        return PlayerProperties.PlayerDamage * PlayerProperties.PlayerDamagePercent * PlayerProperties.PlayerSkinPercentage[4];

    }

    double GetDamagePercentDPS()
    {
        double result = 0.0f;
        // Sums HeroDamage for each hero with a non-zero HeroUnlock entry and then takes a fifth of
        // the total times the DPS percent. For example, unlocked heroes with 100 and 200 damage at
        // a percent of 0.5 give 300 / 5 × 0.5 = 30. With the percent at 0, the loop is skipped and
        // the result is 0.
        if (PlayerProperties.PlayerDamagePercentDPS > 0.0f)
        {
            for (int i = 0; i < HeroProperties.HeroUnlock.Length; i++)
            {
                if (HeroProperties.HeroUnlock[i] != 0)
                {
                    result += HeroProperties.HeroDamage[i];
                }
            }
        }
        return (result / 5) * PlayerProperties.PlayerDamagePercentDPS;
    }
}
