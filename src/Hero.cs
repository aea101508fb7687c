/*
 * Drives one hero: Awake recomputes the shared damage and price entries for its TypeOfHero in
 * HeroProperties, applies its level-gated skill bonuses and sets its rank badge. A
 * self-rescheduling Invoke loop starts the Spine attack animation, and that animation's attack
 * event either launches a projectile or hits the first child of TransformEnemy directly.
 * Completion callbacks return to idle, count attacks and, past a threshold, show IconUltimate.
 * HeroUltimate plays a looping ulti animation whose events run a type-specific special attack
 * until its first completion resets the counter. Static EventManager events, subscribed while
 * enabled, refresh stats and rank.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;
using Spine.Unity;
using Spine;
using Event = Spine.Event;

public class Hero : MonoBehaviour {
	/// <summary>
	/// Index into every HeroProperties array and AudioController voice_skill, and the selector for
	/// the special attack in EventHeroUltimate.
	/// </summary>
	public int TypeOfHero;
	/// <summary>
	/// Its first child, when any, must carry an Enemy component for direct hits, and its position
	/// places and aims projectiles.
	/// </summary>
	public Transform TransformEnemy;
	public Transform StartAttack;
	public SkeletonAnimation skeletonAnimation;
	public GameObject IconUltimate;
	public GameObject Projectile;
	public GameObject ProjectileUltimate;

	public GameObject BlueRank;
	public GameObject GreenRank;
	public GameObject PurpleRank;
	public GameObject OrangeRank;

	/// <summary>
	/// Counts completed attack animations since the last completed ultimate; AnimationComplete
	/// compares it to 2 during tutorial step 7 and to 20 otherwise.
	/// </summary>
	private int _iCountAttack;      
	/// <summary>
	/// Set by HeroUltimate and cleared when the ultimate animation completes; while set, the attack
	/// timer keeps running but starts no attack animation.
	/// </summary>
	private bool _bUltimate;

	private void Awake () {
		// Damage from level L and type T is base × 1.075^(L−1) × (1.075^L − 1) × 0.904^(L−1) × (1
		// − 0.019T)^T / 0.75. At L = 1 and T = 0 every power is 1 except 1.075 − 1 = 0.075, so
		// damage is base × 0.075 / 0.75 = base × 0.1. OnHeroLevelUpListener repeats this formula,
		// so both copies must change together.
		HeroProperties.HeroDamage[TypeOfHero]   = HeroProperties.HeroBaseCost[TypeOfHero] * Math.Pow(1.075, HeroProperties.HeroLevel[TypeOfHero] - 1) * (Math.Pow(1.075, HeroProperties.HeroLevel[TypeOfHero]) - 1) * Math.Pow(0.904, HeroProperties.HeroLevel[TypeOfHero] - 1) * Math.Pow(1 - 0.019 * TypeOfHero, TypeOfHero) / 0.75f;
		// Price grows 7.5% per level: base at level 1, base × 1.075 at level 2, about base × 1.156
		// at level 3.
		HeroProperties.HeroPrice[TypeOfHero] 	= HeroProperties.HeroBaseCost[TypeOfHero] * Math.Pow(1.075, HeroProperties.HeroLevel[TypeOfHero] - 1);
		// Skill bonuses are added onto shared totals, so every Awake of a hero with this type adds
		// them once more.
		IncreaseHeroSkillProperty(TypeOfHero);
		SetRankOfHero();
	}

	private void Start () {
		skeletonAnimation.state.Event += onAnimationEvent;
		skeletonAnimation.state.Complete += AnimationComplete;
		// The first attack waits 5 / HeroAttackSpeed seconds, for example 4 s at speed 1.25; later
		// delays in HeroAttack also multiply in the skin factor.
		Invoke("HeroAttack", 5 / HeroProperties.HeroAttackSpeed);
	}

	private void OnEnable()
	{
		// Static events hold their handlers, so the matching removals in OnDisable keep disabled
		// or destroyed heroes from being called.
		EventManager.HeroLevelUpListener += OnHeroLevelUpListener;
		EventManager.HeroArmyRankListener += OnHeroArmyRankListener;
		EventManager.HeroSkillUnlockListener += OnHeroSkillUnlockListener;
	}

	private void OnDisable()
	{
		EventManager.HeroLevelUpListener -= OnHeroLevelUpListener;
		EventManager.HeroArmyRankListener -= OnHeroArmyRankListener;
		EventManager.HeroSkillUnlockListener -= OnHeroSkillUnlockListener;
	}

	private void OnHeroLevelUpListener(int HeroID)
	{
		// The hero ID is ignored: every hero recomputes its own entries from the HeroLevel value
		// already stored, and skill bonuses are not reapplied here.
		HeroProperties.HeroDamage[TypeOfHero]   = HeroProperties.HeroBaseCost[TypeOfHero] * Math.Pow(1.075, HeroProperties.HeroLevel[TypeOfHero] - 1) * (Math.Pow(1.075, HeroProperties.HeroLevel[TypeOfHero]) - 1) * Math.Pow(0.904, HeroProperties.HeroLevel[TypeOfHero] - 1) * Math.Pow(1 - 0.019 * TypeOfHero, TypeOfHero) / 0.75f;
		HeroProperties.HeroPrice[TypeOfHero] 	= HeroProperties.HeroBaseCost[TypeOfHero] * Math.Pow(1.075, HeroProperties.HeroLevel[TypeOfHero] - 1);
	}

	private void OnHeroArmyRankListener()
	{
		SetRankOfHero();
	}

	private void OnHeroSkillUnlockListener(int HeroID, int IDSkill)
	{
	}

	private void SetRankOfHero()
	{
		// Rank 1 hides every badge, 2 shows green, 3 blue, 4 purple and 5 orange; any other value
		// leaves the badges as they were.
		switch (HeroProperties.HeroArmyRank[TypeOfHero])
		{
			case 1:
				BlueRank.SetActive(false);
				GreenRank.SetActive(false);
				PurpleRank.SetActive(false);
				OrangeRank.SetActive(false);
			break;
			case 2:
				BlueRank.SetActive(false);
				GreenRank.SetActive(true);
				PurpleRank.SetActive(false);
				OrangeRank.SetActive(false);
			break;
			case 3:
				BlueRank.SetActive(true);
				GreenRank.SetActive(false);
				PurpleRank.SetActive(false);
				OrangeRank.SetActive(false);
			break;
			case 4:
				BlueRank.SetActive(false);
				GreenRank.SetActive(false);
				PurpleRank.SetActive(true);
				OrangeRank.SetActive(false);
			break;
			case 5:
				BlueRank.SetActive(false);
				GreenRank.SetActive(false);
				PurpleRank.SetActive(false);
				OrangeRank.SetActive(true);
			break;
		}
	}

	void onAnimationEvent(Spine.AnimationState state, int trackIndex, Event e)
	{
		// Only Spine events whose string form is attack act; the state's string form, compared
		// with the names attack and ulti, then picks a normal hit or the special attack, which
		// runs as a coroutine because some types spawn projectiles over time.
		if (e.ToString() == "attack")
		{
			switch (state.ToString())
			{
				case "attack":
				EventHeroAttack();
        		break;
				case "ulti":
				StartCoroutine(EventHeroUltimate());
        		break;
			}
		}
	}

	// Tính toán lượng sát thương của Hero
	double GetDamageOfHero()
	{
		// Scales the shared base damage by the sum of the percent bonus, the rank bonus and 0.5
		// per item: with HeroDamage 100, percent 1, rank bonus 0.2 and 2 items the result is 100 ×
		// (1 + 0.2 + 1) = 220.
		return HeroProperties.HeroDamage[TypeOfHero] * (HeroProperties.HeroDamagePercent[TypeOfHero] + HeroProperties.HeroArmyRankDamage[TypeOfHero] + (HeroProperties.HeroItem[TypeOfHero] * 50 / 100f));
	}

	// Thực hiện đòn tấn công bình thường
	void EventHeroAttack() 
	{	
		// Ranged heroes hand type, spawn point and target to a new Projectile; heroes without a
		// projectile prefab hit the enemy at once.
		if(Projectile != null)
        {
            GameObject arrow = Instantiate(Projectile, StartAttack.position, Quaternion.identity) as GameObject;
            arrow.GetComponent<Projectile>().TypeOfProjectile = TypeOfHero;
            arrow.GetComponent<Projectile>().Attack = StartAttack;
            arrow.GetComponent<Projectile>().target = TransformEnemy;
        }
        else
        {
            // With no enemy child the swing does nothing; GetChild(0) on an empty transform would
            // throw.
            if (TransformEnemy.childCount > 0)
            {
                TransformEnemy.GetChild(0).gameObject.GetComponent<Enemy>().EnemyHit(2, GetDamageOfHero());
            }
        }
	}

	// Thực hiện đòn tấn công đặc biệt
	IEnumerator EventHeroUltimate()
	{
		GameObject ProjectileUltimate_Clone = null;

		// With an ultimate prefab the effect depends on the type, and types without a case spawn
		// nothing; without a prefab, only the types checked in the else branch do anything.
		if (ProjectileUltimate != null)
		{
			switch (TypeOfHero)
			{
				case 0:
					ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
					// Type 0 drops its projectile from 2 units above the enemy, and the
					// ProjectileUltimate component takes over from there.
					ProjectileUltimate_Clone.transform.position = TransformEnemy.position + new Vector3(0, 2, 0);
					ProjectileUltimate_Clone.transform.rotation = Quaternion.identity;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TypeOfProjectile = TypeOfHero;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TargetTransform = TransformEnemy;
				break;
				case 1:
					ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
					ProjectileUltimate_Clone.transform.position = gameObject.transform.position + new Vector3(0, 3, 0);
					// Assigning the rotation to itself keeps the prefab's rotation, unlike the
					// cases that reset to identity.
					ProjectileUltimate_Clone.transform.rotation = ProjectileUltimate_Clone.transform.rotation;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TypeOfProjectile = TypeOfHero;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TargetTransform = TransformEnemy;
				break;
				case 6:
					ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
					ProjectileUltimate_Clone.transform.position = TransformEnemy.position;
					ProjectileUltimate_Clone.transform.rotation = Quaternion.identity;
					// This clone gets no ProjectileUltimate setup and is removed after 1 second,
					// so it only shows the effect while the hit below deals the damage.
					Destroy(ProjectileUltimate_Clone, 1f);
					// These cases hit the first child, when there is one, with raw HeroDamage times 2
					// without the percent bonuses in GetDamageOfHero.
					if (TransformEnemy.childCount > 0)
					{
						TransformEnemy.GetChild(0).gameObject.GetComponent<Enemy>().EnemyHit(2, HeroProperties.HeroDamage[TypeOfHero] * 2);
					}
				break;
				case 8:
					// For i = 1, 2, 3 a projectile starts 6 units up and 2, 4, 6 units right of
					// the enemy, rotated −5 degrees about z, 0.25 s apart, with offsets (0, 0.1),
					// (1, 0.1) and (2, 0.1).
					for (int i = 1; i < 4; i++)
					{
						ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
						ProjectileUltimate_Clone.transform.position = TransformEnemy.position + new Vector3(2f * i, 6, 0);
						ProjectileUltimate_Clone.transform.rotation = Quaternion.Euler(0, 0, -5);
						ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TypeOfProjectile = TypeOfHero;
						ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TargetTransform = TransformEnemy;
						ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().V3_Offset = new Vector3(i - 1, 0.1f, 0);
						// The waits span 0.75 s; deactivating the hero stops the coroutine and
						// drops the remaining projectiles.
						yield return new WaitForSeconds(0.25f);
					}
				break;
				// Types 9 and 26 do nothing when a prefab is assigned; type 9 gets its double hit
				// only on the branch without a prefab.
				case 9:
				break;
				case 11:
					ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
					ProjectileUltimate_Clone.transform.position = transform.position;
					ProjectileUltimate_Clone.transform.rotation = Quaternion.identity;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TypeOfProjectile = TypeOfHero;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TargetTransform = TransformEnemy;
				break;
				case 12:
					ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
					// Types 12, 14 to 22, 27 and 28 are identical: spawn at StartAttack with
					// identity rotation and leave the attack to ProjectileUltimate.
					ProjectileUltimate_Clone.transform.position = StartAttack.position;
					ProjectileUltimate_Clone.transform.rotation = Quaternion.identity;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TypeOfProjectile = TypeOfHero;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TargetTransform = TransformEnemy;
				break;
				case 13:
					ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
					ProjectileUltimate_Clone.transform.position = TransformEnemy.position;
					ProjectileUltimate_Clone.transform.rotation = Quaternion.identity;
					Destroy(ProjectileUltimate_Clone, 1f);
					if (TransformEnemy.childCount > 0)
					{
						TransformEnemy.GetChild(0).gameObject.GetComponent<Enemy>().EnemyHit(2, HeroProperties.HeroDamage[TypeOfHero] * 2);
					}
				break;
				case 14:
					ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
					ProjectileUltimate_Clone.transform.position = StartAttack.position;
					ProjectileUltimate_Clone.transform.rotation = Quaternion.identity;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TypeOfProjectile = TypeOfHero;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TargetTransform = TransformEnemy;
				break;
				case 15:
					ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
					ProjectileUltimate_Clone.transform.position = StartAttack.position;
					ProjectileUltimate_Clone.transform.rotation = Quaternion.identity;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TypeOfProjectile = TypeOfHero;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TargetTransform = TransformEnemy;
				break;
				case 16:
					ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
					ProjectileUltimate_Clone.transform.position = StartAttack.position;
					ProjectileUltimate_Clone.transform.rotation = Quaternion.identity;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TypeOfProjectile = TypeOfHero;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TargetTransform = TransformEnemy;
				break;
				case 17:
					ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
					ProjectileUltimate_Clone.transform.position = StartAttack.position;
					ProjectileUltimate_Clone.transform.rotation = Quaternion.identity;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TypeOfProjectile = TypeOfHero;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TargetTransform = TransformEnemy;
				break;
				case 18:
					ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
					ProjectileUltimate_Clone.transform.position = StartAttack.position;
					ProjectileUltimate_Clone.transform.rotation = Quaternion.identity;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TypeOfProjectile = TypeOfHero;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TargetTransform = TransformEnemy;
				break;
				case 19:
					ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
					ProjectileUltimate_Clone.transform.position = StartAttack.position;
					ProjectileUltimate_Clone.transform.rotation = Quaternion.identity;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TypeOfProjectile = TypeOfHero;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TargetTransform = TransformEnemy;
				break;
				case 20:
					ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
					ProjectileUltimate_Clone.transform.position = StartAttack.position;
					ProjectileUltimate_Clone.transform.rotation = Quaternion.identity;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TypeOfProjectile = TypeOfHero;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TargetTransform = TransformEnemy;
				break;
				case 21:
					ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
					ProjectileUltimate_Clone.transform.position = StartAttack.position;
					ProjectileUltimate_Clone.transform.rotation = Quaternion.identity;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TypeOfProjectile = TypeOfHero;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TargetTransform = TransformEnemy;
				break;
				case 22:
					ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
					ProjectileUltimate_Clone.transform.position = StartAttack.position;
					ProjectileUltimate_Clone.transform.rotation = Quaternion.identity;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TypeOfProjectile = TypeOfHero;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TargetTransform = TransformEnemy;
				break;
				case 24:
					// For i = −1, 0, 1 a projectile starts 6 units above the enemy at x offsets
					// −1, 0 and +1, 0.15 s apart.
					for (int i = -1; i < 2; i++)
					{
						ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
						ProjectileUltimate_Clone.transform.position = TransformEnemy.position + new Vector3(1f * i, 6, 0);
						ProjectileUltimate_Clone.transform.rotation = Quaternion.identity;
						ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TypeOfProjectile = TypeOfHero;
						ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TargetTransform = TransformEnemy;
						yield return new WaitForSeconds(0.15f);
					}
				break;
				case 25:
					for (int i = -1; i < 2; i++)
					{
						ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
						// All three clones appear at once just above the enemy, each removed after
						// 1 second.
						ProjectileUltimate_Clone.transform.position = TransformEnemy.position + new Vector3(1f * i, 0.25f, 0);
						ProjectileUltimate_Clone.transform.rotation = Quaternion.identity;
						ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TypeOfProjectile = TypeOfHero;
						ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TargetTransform = TransformEnemy;
						Destroy(ProjectileUltimate_Clone, 1f);
					}
					// A single direct hit follows, not one per clone.
					if (TransformEnemy.childCount > 0)
					{
						TransformEnemy.GetChild(0).gameObject.GetComponent<Enemy>().EnemyHit(2, HeroProperties.HeroDamage[TypeOfHero] * 2);
					}
				break;
				case 26:
				break;
				case 27:
					ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
					ProjectileUltimate_Clone.transform.position = StartAttack.position;
					ProjectileUltimate_Clone.transform.rotation = Quaternion.identity;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TypeOfProjectile = TypeOfHero;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TargetTransform = TransformEnemy;
				break;
				case 28:
					ProjectileUltimate_Clone = Instantiate(ProjectileUltimate);
					ProjectileUltimate_Clone.transform.position = StartAttack.position;
					ProjectileUltimate_Clone.transform.rotation = Quaternion.identity;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TypeOfProjectile = TypeOfHero;
					ProjectileUltimate_Clone.GetComponent<ProjectileUltimate>().TargetTransform = TransformEnemy;
				break;
			}
		}
		else
		{
			// These types double GetDamageOfHero, bonuses included: with the 220 from the example
			// there, the hit is 440. The prefab cases instead double raw HeroDamage.
			if(TypeOfHero == 4 || TypeOfHero == 3 || TypeOfHero == 5 || TypeOfHero == 7 || TypeOfHero == 9 || TypeOfHero == 10 || TypeOfHero == 17 || TypeOfHero == 23 || TypeOfHero == 25 || TypeOfHero == 29)
			{
				if (TransformEnemy.childCount > 0)
				{
					TransformEnemy.GetChild(0).gameObject.GetComponent<Enemy>().EnemyHit(2, GetDamageOfHero() * 2);
				}
			}
			else if (TypeOfHero == 2)
			{
				// The start position is kept so the callback can return the hero after the dash.
				Vector3 _position = transform.position;
				// Dashes through the start, 1 unit up, 1 unit right of the start (subtracting −1
				// on x adds 1), then the enemy, over 1.5 s with ease-in.
				transform.DOPath(new Vector3[] {transform.position, transform.position + new Vector3(0f, 1f, 0f) , transform.position - new Vector3(-1f, 0f, 0f), TransformEnemy.position}, 1.5f, PathType.Linear, PathMode.TopDown2D, 10, null)
				.SetEase(Ease.InQuad)
				.OnComplete(() => {
					OnComplete4Callback(_position);
				});
			}
		}
	}

	// Animation được load xong
	void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
	{
		// Spine raises Complete at the end of each loop, so the looping ultimate ends at its first
		// completion, which resets the counter and flag.
		switch (state.ToString())
        {
            case "attack":
				_iCountAttack++;
			break;
            case "ulti":
				_iCountAttack = 0;
				_bUltimate = false;
			break;
		}

		// Every completion, including those of the idle loop itself, restarts the looping idle
		// animation on track 0.
		skeletonAnimation.state.SetAnimation(0, "dung im", true);

		// At tutorial step 7 two attacks suffice; the tutorial event fires and the icon moves to
		// the Tutorial layer again on each later completion while the count stays at 2 or more.
		if (GameVariables.TutorialIndex == 7)
		{
			if (_iCountAttack >= 2)
			{
				EventManager.FireOpenTutorialListener();
				IconUltimate.SetActive(true);
				IconUltimate.layer = LayerMask.NameToLayer("Tutorial");
			}
		}
		else
		{
			// Outside that step the icon appears after 20 attacks; this class never hides it
			// again.
			if (_iCountAttack >= 20)
			{
				IconUltimate.SetActive(true);
			}
		}
	}

	// Thực hiện đòn tấn công đặc biệt
	void HeroUltimate()
	{
		// The flag stops HeroAttack from replacing the ultimate; looping keeps it playing until
		// its first completion switches to idle, and each attack event during it runs
		// EventHeroUltimate.
		_bUltimate = true;
		skeletonAnimation.state.SetAnimation(0, "ulti", true);
		AudioController.Instance.PlayAudio(AudioController.Instance.voice_skill[TypeOfHero]);
	}

	// Thực hiện đòn tấn công trong Invoke
	void HeroAttack () 
	{
		// The timer is rescheduled even during an ultimate, so attacks resume on the next tick
		// after it ends.
		if (!_bUltimate)
		{
			skeletonAnimation.state.SetAnimation(0, "attack", false);
		}

 		// The delay is 5 / (speed × skin factor at index 3): speed 1 and factor 1.25 give 4 s.
 		Invoke("HeroAttack", 5 / (HeroProperties.HeroAttackSpeed * PlayerProperties.PlayerSkinPercentage[3]));
    }

	// Hàm chức năng dùng để tái sử dụng
	void OnComplete4Callback(Vector3 _position)
	{
		// Ends the type 2 dash: raw HeroDamage × 2 hits the first enemy child when present, then
		// the hero jumps back to its saved position without a tween.
		if (TransformEnemy.childCount > 0)
		{
			TransformEnemy.GetChild(0).gameObject.GetComponent<Enemy>().EnemyHit(2, HeroProperties.HeroDamage[TypeOfHero] * 2);
		}
		transform.position = _position;
	}

	// Tăng chỉ số cho tướng khi thỏa điều kiện
	void IncreaseHeroSkillProperty(int TypeOfHero)
	{
		// Each entry packs a skill as x = kind, y = level needed, z = amount in percent; most
		// kinds add z / 100, so z = 25 adds 0.25. Kinds outside 1 to 10 are ignored, and the
		// parameter shadows the field with the same value from Awake.
		for (int i = 0; i < HeroProperties.HeroSkillProperty[TypeOfHero].Length; i++)
		{
			// The float kind is truncated to int before matching.
			switch ((int)HeroProperties.HeroSkillProperty[TypeOfHero][i].x)
			{
				// Tăng chỉ số sát thương cho Hero thể hiện
				case 1:
					if (HeroProperties.HeroLevel[TypeOfHero] >= HeroProperties.HeroSkillProperty[TypeOfHero][i].y)
					{
						HeroProperties.HeroDamagePercent[TypeOfHero] += HeroProperties.HeroSkillProperty[TypeOfHero][i].z / 100;
					}
				break;
				// Tăng chỉ số sát thương cho các Hero khác
				case 2:
					if (HeroProperties.HeroLevel[TypeOfHero] >= HeroProperties.HeroSkillProperty[TypeOfHero][i].y)
					{
						// Kind 2 adds the bonus to every hero's percent, this hero's included.
						for (int j = 0; j < HeroProperties.HeroDamagePercent.Length; j++)
						{
							HeroProperties.HeroDamagePercent[j] += HeroProperties.HeroSkillProperty[TypeOfHero][i].z / 100;
						}
					}
				break;
				// Tăng chỉ số sát thương của Player
				case 3:
					if (HeroProperties.HeroLevel[TypeOfHero] >= HeroProperties.HeroSkillProperty[TypeOfHero][i].y)
					{
						PlayerProperties.PlayerDamagePercent += HeroProperties.HeroSkillProperty[TypeOfHero][i].z / 100;
					}
				break;
				// Tăng chỉ số Crit của Player
				case 4:
					if (HeroProperties.HeroLevel[TypeOfHero] >= HeroProperties.HeroSkillProperty[TypeOfHero][i].y)
					{
						PlayerProperties.PlayerCritPercent += HeroProperties.HeroSkillProperty[TypeOfHero][i].z / 100;
					}
				break;
				// Tăng chỉ số vàng dôi ra
				case 5:
					if (HeroProperties.HeroLevel[TypeOfHero] >= HeroProperties.HeroSkillProperty[TypeOfHero][i].y)
					{
						GameVariables.IncreaseGoldPercent += HeroProperties.HeroSkillProperty[TypeOfHero][i].z / 100;
					}
				break;
				// Tăng chỉ số sát thương của tướng lên Boss
				case 6:
					if (HeroProperties.HeroLevel[TypeOfHero] >= HeroProperties.HeroSkillProperty[TypeOfHero][i].y)
					{
						HeroProperties.HeroDamagePercentOnBoss += HeroProperties.HeroSkillProperty[TypeOfHero][i].z / 100;
					}
				break;
				// Tăng tốc độ đánh của tướng
				case 7:
					if (HeroProperties.HeroLevel[TypeOfHero] >= HeroProperties.HeroSkillProperty[TypeOfHero][i].y)
					{
						HeroProperties.HeroAttackSpeed += HeroProperties.HeroSkillProperty[TypeOfHero][i].z / 100;
					}
				break;
				// Tăng chỉ số sát thương Crit của Player
				case 8:
					if (HeroProperties.HeroLevel[TypeOfHero] >= HeroProperties.HeroSkillProperty[TypeOfHero][i].y)
					{
						PlayerProperties.PlayerDamageCritPercent += HeroProperties.HeroSkillProperty[TypeOfHero][i].z / 100;
					}
				break;
				// Tăng chỉ số vàng từ rương báu
				case 9:
					if (HeroProperties.HeroLevel[TypeOfHero] >= HeroProperties.HeroSkillProperty[TypeOfHero][i].y)
					{
						GameVariables.ChestGoldPercentage += HeroProperties.HeroSkillProperty[TypeOfHero][i].z / 100;
					}
				break;
				// Tăng chỉ số DPS của Player
				case 10:
					if (HeroProperties.HeroLevel[TypeOfHero] >= HeroProperties.HeroSkillProperty[TypeOfHero][i].y)
					{
						// Kind 10 adds z unscaled, so z = 5 adds 5, not 0.05.
						PlayerProperties.PlayerDamagePercentDPS += HeroProperties.HeroSkillProperty[TypeOfHero][i].z;
					}
				break;
			}
		}
	}
}
