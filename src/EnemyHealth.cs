/*
 * Mirrors an Enemy's HP in a clipped bar and text. Each hit moves the clip rect left by the
 * damage's share of max HP, so 25 damage on 100 max HP shifts it by 0.25, and death moves it fully
 * out to -1.
 */
using UnityEngine;
using TMPro;

public class EnemyHealth : MonoBehaviour {
	public Enemy EnemyScript;
	public tk2dClippedSprite HealthBar;
	public TextMeshPro TxtHealth;
	public void ResetHealthBar()
	{
		HealthBar.ClipRect = new Rect (0,0,1,1);
		TxtHealth.text = Util.DoubleConvert(EnemyScript.fMaxHp,2) + " HP";
	}
	public void OnEnemyHited(double fParams)
	{
		TxtHealth.text = Util.DoubleConvert(EnemyScript.fCurrentHp,2) + " HP";
		HealthBar.ClipRect = new Rect (HealthBar.ClipRect.x -(float)(fParams/EnemyScript.fMaxHp), 0, 1, 1);
	}
	public void OnEnemyDeath()
	{
		HealthBar.ClipRect = new Rect (-1,0,1,1);
		TxtHealth.text = "0 HP";
	}
}
