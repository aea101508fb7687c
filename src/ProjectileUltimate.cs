/*
 * Moves a hero's ultimate-attack projectile toward a target and applies damage. Start picks a
 * motion from TypeOfProjectile. Type 0 stays in place and hits on sprite animation events, while
 * the other handled types fly in a straight line or along a raised curve using DOTween. When a
 * tween finishes, OnCompleteCallback may hit the first child of TargetTransform and then destroys
 * the projectile. Touching an Enemy-tagged collider instead stops the tween, hits that enemy and
 * destroys the projectile. TypeOfProjectile and TargetTransform must be set before Start runs.
 */
using UnityEngine;
using DG.Tweening;

//Class = Ultimate continue.

public class ProjectileUltimate : MonoBehaviour{
	/*
	 * 0 = Assassin's Creed.
	 * 1 = Batman.
	 * 2 = Super Man.
	 * 3 = Big Emo.
	 * 4 = Pengu.
	 * 5 = Pull Bull.
	 * 6 = Wolverine.
	 * 7 = Mr.Bean.
	 * 8 = Bing Nv
	 * 9 = Bow.
	 * 10 = Pandy.
	 * 11 = Ninga.
	 * 12 = Robot.
	 * 13 = Egg Machine.
	 * 14 = Iron Man.
	 * 15 = Thor.
	 * 16 = Captain America.
	 * 17 = The Flash.
	 * 18 = Hulk.
	 * 19 = Hama.
	 * 20 = The Spirit.
	 * 21 = Chap Lin.
	 * 22 = Ghost.
	 * 23 = Monkey.
	 * 24 = Super Man.
	 * 25 = Chicken Man.
	 * 26 = Thor.
	*/
	public int TypeOfProjectile;
	/// <summary>
	/// The hit target is the Enemy component on this transform's first child; each hit first checks
	/// childCount, so an empty slot takes no damage.
	/// </summary>
	public Transform TargetTransform;
	/// <summary>
	/// Read only by type 8, which aims at the target position plus this offset.
	/// </summary>
	public Vector3 V3_Offset;
		
	/// <summary>
	/// Only the item term is halved. For example, damage 100 with percent 1, rank 0.2 and item 2
	/// gives 100 * (1 + 0.2 + 1) = 220.
	/// </summary>
	double GetDamageOfHero(){
		return HeroProperties.HeroDamage[TypeOfProjectile]* (HeroProperties.HeroDamagePercent[TypeOfProjectile]+ HeroProperties.HeroArmyRankDamage[TypeOfProjectile]+HeroProperties.HeroItem[TypeOfProjectile]*50/100f);
	}
	void Start(){ 
		#region Assassin's Creed
		if (TypeOfProjectile ==0) {
			// The handler runs on every animation event frame of the clip, and each event deals
			// double hero damage to the target.
			GetComponent<tk2dSpriteAnimator> ().AnimationEventTriggered += delegate(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip, int frame) {
	
				if (TargetTransform.childCount > 0) {
	
					TargetTransform.GetChild (0).gameObject.GetComponent<Enemy> ().EnemyHit (2, GetDamageOfHero () * 2);
	
				}
	
			};

			// The lifetime equals the clip length, frame count divided by fps; for example, 12
			// frames at 24 fps gives 0.5 seconds.
			Destroy (gameObject, GetComponent<tk2dSpriteAnimator>().CurrentClip.frames.Length / GetComponent<tk2dSpriteAnimator>().CurrentClip.fps);
		}
		#endregion
		#region Batman
		if (TypeOfProjectile ==1) {
			// The path dips 2 units below the start and then runs straight to the target,
			// accelerating through the InQuad ease.
			transform.DOPath (new Vector3[] {
				transform.position,
				transform.position - new Vector3 (0f, 2, 0f),
				TargetTransform.position
			}, 1f, PathType.Linear, PathMode.TopDown2D).SetEase (Ease.InQuad).OnComplete (delegate {
				OnCompleteCallback ();
			});

			// This timed destroy also removes the projectile if the tween never completes, for
			// example after DOKill on a trigger hit.
			Destroy (gameObject, 10f);
		}
		#endregion
		#region Bing Nv
		if(TypeOfProjectile == 8){
			// The 0.8 second move ends just before the 0.9 second destroy below, so the completion
			// callback runs first.
			transform.DOMove (TargetTransform.position+V3_Offset,0.8f,false).SetEase(Ease.Linear).OnComplete (delegate {
				OnCompleteCallback();
			});

			Destroy (gameObject,0.9f);
		}
		#endregion
		#region Ninga
		if(TypeOfProjectile == 11){
			// The curve passes through the start/target midpoint raised 0.75; from (0,0) to (4,0)
			// the middle point is (2,0.75). SetLookAt turns the sprite along the path.
			transform.DOPath (new Vector3[] {
				transform.position,
				(transform.position+TargetTransform.position)/2f + new Vector3 (0, 0.75f, 0),
				TargetTransform.position
			}, 1f, PathType.CatmullRom, PathMode.Sidescroller2D).SetLookAt (0.01f).SetEase (Ease.InQuad).OnComplete (delegate {
				OnCompleteCallback ();
			});
		}
		#endregion
		#region Robot
		if(TypeOfProjectile == 12){
			transform.DOPath (new Vector3[] {
				transform.position,
				(transform.position+TargetTransform.position)/2f + new Vector3 (0, 0.75f, 0),
				TargetTransform.position
			}, 1f, PathType.CatmullRom, PathMode.Sidescroller2D).SetLookAt (0.01f).SetEase (Ease.InQuad).OnComplete (delegate {
				OnCompleteCallback ();
			});
		}
		#endregion
		#region Egg Machine
		if(TypeOfProjectile == 13){
			transform.DOPath (new Vector3[] {
				transform.position,
				(transform.position+TargetTransform.position)/2f + new Vector3 (0, 0.75f, 0),
				TargetTransform.position
			}, 1f, PathType.CatmullRom, PathMode.TopDown2D).SetLookAt (0.01f).SetEase (Ease.InQuad).OnComplete (delegate {
				OnCompleteCallback ();
			});
		}
		#endregion
		#region IronMan & Thor
		if(TypeOfProjectile == 14 || TypeOfProjectile == 15){
			transform.DOPath (new Vector3[] {
				transform.position,
				(transform.position+TargetTransform.position)/2f + new Vector3 (0, 0.75f, 0),
				TargetTransform.position
			}, 1f, PathType.CatmullRom, PathMode.TopDown2D).SetLookAt (0.01f).SetEase (Ease.InQuad).OnComplete (delegate {
				OnCompleteCallback ();
			});
		}
		#endregion
		#region Captain America
		if(TypeOfProjectile == 16){
			transform.DOPath (new Vector3[] {
				transform.position,
				(transform.position+TargetTransform.position)/2f + new Vector3 (0, 0.75f, 0),
				TargetTransform.position
			}, 1f, PathType.CatmullRom, PathMode.TopDown2D).SetLookAt (0.01f).SetEase (Ease.InQuad).OnComplete (delegate {
				OnCompleteCallback ();
			});
		}
		#endregion
		#region Hulk & Hama
		if(TypeOfProjectile == 18 || TypeOfProjectile == 19){
			transform.DOPath (new Vector3[] {
				transform.position,
				(transform.position+TargetTransform.position)/2f + new Vector3 (0, 0.75f, 0),
				TargetTransform.position
			}, 1f, PathType.CatmullRom, PathMode.TopDown2D).SetLookAt (0.01f).SetEase (Ease.InQuad).OnComplete (delegate {
				OnCompleteCallback ();
			});
		}
		#endregion
		#region The Spirit & Ghost
		if(TypeOfProjectile == 20 || TypeOfProjectile == 22){
			// This is a straight linear flight; its hit comes only from the trigger, since
			// OnCompleteCallback has no branch for types 20 and 22.
			transform.DOMove (TargetTransform.position,0.75f,false).SetEase(Ease.Linear).OnComplete (delegate {
				OnCompleteCallback();
			});
		}
		#endregion
		#region Chap Lin
		if(TypeOfProjectile == 21){
			// Only x changes, so the projectile slides horizontally and keeps its own height.
			transform.DOMoveX (TargetTransform.position.x,0.75f,false).SetEase(Ease.Linear).OnComplete (delegate {
				OnCompleteCallback();
			});
		}
		#endregion
		#region Super Man
		if(TypeOfProjectile == 24){
			// Only y changes, so the projectile drops vertically onto the target's height.
			transform.DOMoveY (TargetTransform.position.y,0.8f,false).SetEase(Ease.InQuad).OnComplete (delegate {
				OnCompleteCallback();
			});
		}
		#endregion
		#region Chicken Man
		if(TypeOfProjectile == 25){
			transform.DOPath (new Vector3[] {
				transform.position,
				(transform.position+TargetTransform.position)/2f + new Vector3 (0, 0.75f, 0),
				TargetTransform.position
			}, 1f, PathType.CatmullRom, PathMode.TopDown2D).SetLookAt (0.01f).SetEase (Ease.InQuad).OnComplete (delegate {
				OnCompleteCallback ();
			});
		}
		#endregion
		#region Pull Bull
		if(TypeOfProjectile == 27){
			transform.DOPath (new Vector3[] {
				transform.position,
				(transform.position+TargetTransform.position)/2f + new Vector3 (0, 0.75f, 0),
				TargetTransform.position
			}, 1f, PathType.CatmullRom, PathMode.TopDown2D).SetLookAt (0.01f).SetEase (Ease.InQuad).OnComplete (delegate {
				OnCompleteCallback ();
			});
		}
		#endregion
		#region Bow
		if(TypeOfProjectile == 28){
			transform.DOMove (TargetTransform.position,0.75f,false).SetEase(Ease.Linear).OnComplete (delegate {
				OnCompleteCallback();
			});
		}
		#endregion
	}
		
	/// <summary>
	/// Only types 1, 8, 21 and 24 deal damage here; every type reaching this method is destroyed at
	/// the end.
	/// </summary>
	void OnCompleteCallback(){
		#region Batman
		if(TypeOfProjectile == 1){
			if (TargetTransform.childCount > 0) {
				TargetTransform.GetChild (0).gameObject.GetComponent<Enemy> ().EnemyHit (2, GetDamageOfHero () * 2);
			}
		}
		#endregion
		#region Bing Nv
		if(TypeOfProjectile == 8){
			// The follow-up effect spawns a quarter unit below the arrival point and is removed
			// after one second.
			GameObject clone = Instantiate(Resources.Load<GameObject>("BingnvUltimate_2"), transform.position-new Vector3(0,0.25f,0),Quaternion.identity)as GameObject;
			Destroy(clone,1);
			if (TargetTransform.childCount > 0) {
				// This deals two thirds of hero damage, for example 220 * 2 / 3 ≈ 146.7.
				TargetTransform.GetChild (0).gameObject.GetComponent<Enemy> ().EnemyHit (2, GetDamageOfHero () * 2/3f);
			}
		}
		#endregion
		#region Chap Lin.
		if(TypeOfProjectile == 21){
			if (TargetTransform.childCount > 0) {
				TargetTransform.GetChild (0).gameObject.GetComponent<Enemy> ().EnemyHit (2, GetDamageOfHero () * 2);
			}
		}
		#endregion
		#region Super Man
		if(TypeOfProjectile == 24){
			if (TargetTransform.childCount > 0) {
				TargetTransform.GetChild (0).gameObject.GetComponent<Enemy> ().EnemyHit (2, GetDamageOfHero () * 2/3f);
			}
		}
		#endregion
		Destroy(gameObject);
	}
		
	void OnTriggerEnter2D(Collider2D coll){
		#region Falling to enemy
		if (coll.gameObject.tag == "Enemy") {
			// Killing the tween without completing it keeps OnCompleteCallback from also firing
			// and hitting a second time.
			transform.DOKill();
			coll.gameObject.GetComponent<Enemy> ().EnemyHit (2, GetDamageOfHero () * 2);
			Destroy (gameObject);
		}
		#endregion
	}
}
