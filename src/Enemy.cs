/*
 * Holds an enemy's hit points and reports damage through two events. Each hit plays the hurt
 * animation and subtracts the damage. While HP stays above zero, it raises OnHited and spawns a
 * floating damage number of style 1 or 2. At zero or below, it raises OnKilled with TypeOfEnemy
 * and destroys the enemy, and any finished animation returns the skeleton to its looping idle
 * animation.
 */
using UnityEngine;
using Spine.Unity;

public class Enemy : MonoBehaviour {

	public delegate void EnemyHited(double fParams);
	public delegate void EnemyKilled(int ifParams);
	public event EnemyHited OnHited;
	public event EnemyKilled OnKilled;
	public int TypeOfEnemy;
	public SkeletonAnimation skeletonAnimation;
	public GameObject HP_1;
	public GameObject HP_2;
	public double fMaxHp;
	public double fCurrentHp;
	public void Init(double hp)
	{
		fMaxHp = hp;
		fCurrentHp = fMaxHp;
	}
	void Start() {
		skeletonAnimation.state.Complete += AnimationComplete;
	}
	public void EnemyHit(int typehp,double damage)
	{
		skeletonAnimation.state.SetAnimation (0,"bi danh", false);
		fCurrentHp -= damage;

		// A typehp other than 1 or 2 still raises OnHited but shows no number.
		if (fCurrentHp > 0) {
			Hited(damage);
			if(typehp ==1)
			{
				GameObject hptext = (GameObject)Instantiate(HP_1);
				hptext.transform.position = gameObject.transform.position + new Vector3(Random.Range(-0.3f ,0.3f) ,1f,0);
				hptext.transform.rotation = Quaternion.identity;
				hptext.GetComponent<HP>().fHP = damage;
			}
			else if(typehp == 2)
			{
				GameObject hptext = (GameObject)Instantiate(HP_2);
				hptext.transform.position = gameObject.transform.position + new Vector3(Random.Range(-0.3f ,0.3f) ,1f,0);
				hptext.transform.rotation = Quaternion.identity;
				hptext.GetComponent<HP>().fHP = damage;
			}
			
		} 
		else {
			Killed();
		}
	}
	private void AnimationComplete(Spine.AnimationState state, int trackIndex, int count) {
		skeletonAnimation.state.SetAnimation (0, "binh thuong", true);
	}
	private void Hited(double doubleParams) {
		if(OnHited != null) {
			OnHited(doubleParams);
		}
	}
	private void Killed() {
		if(OnKilled != null) {
			OnKilled(TypeOfEnemy);
		}
		if(gameObject != null)
		{
			Destroy(gameObject);
		}
		// This also destroys the first object tagged Enemy that the scene search returns, which
		// may be this one or another.
		Destroy (GameObject.FindGameObjectWithTag ("Enemy"));
	}
}
