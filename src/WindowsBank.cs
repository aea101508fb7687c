/*
 * Turns jewels into flying gold or crystal pickups and starts in-app purchases. Each exchange
 * spends 100 jewels and spawns objects carrying a Coin component aimed at the GameController's
 * target, splitting the reward among them; without enough jewels the matching price text flashes
 * instead. SpawnJewel splits a jewel total the same way.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class WindowsBank : MonoBehaviour
{
	private void OnClickChange1(tk2dUIItem uiitem)
	{
		if (GameVariables.Jewel >= 100.0)
		{
			GameVariables.Jewel -= 100.0;
			// Gold grows 1.6-fold per stage: at stage 1 it is 2.96 × Util.K, at stage 3 it is 2.96
			// × Util.K × 2.56, and each of the 20 coins carries a twentieth.
			double goldTotal = 2.96 * Util.K * Math.Pow(1.6, GameVariables.Stage - 1);
			for (int i = 0; i < 20; i++)
			{
				GameObject _coin = Instantiate(Coin);
				_coin.transform.position = Vector3.zero;
				_coin.transform.rotation = Quaternion.identity;
				_coin.GetComponent<Coin>().id = 1;
				_coin.GetComponent<Coin>().TransTarget = _gamecontroller._TransTarget;
				_coin.GetComponent<Coin>().GoldNumber = goldTotal / 20.0;
			}
		}
		else
		{
			// Fades the price text to transparent in 0.05 s and back again, as two yoyo loops.
			PriceChange1.DOFaceFade(0f, 0.05f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo);
		}
	}

	private void OnClickChange2(tk2dUIItem uiitem)
	{
		if (GameVariables.Jewel >= 100.0)
		{
			GameVariables.Jewel -= 100.0;
			for (int i = 0; i < 30; i++)
			{
				GameObject _crystal = Instantiate(Crystal);
				_crystal.transform.position = Vector3.zero;
				_crystal.transform.rotation = Quaternion.identity;
				_crystal.GetComponent<Coin>().id = 2;
				_crystal.GetComponent<Coin>().TransTarget = _gamecontroller._TransTarget;
				// Thirty crystals, each worth one.
				_crystal.GetComponent<Coin>().DiamondNumber = 1;
			}
		}
		else
		{
			PriceChange2.DOFaceFade(0f, 0.05f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo);
		}
	}

	public void SpawnJewel(int number, int total)
	{
		for (int i = 0; i < number; i++)
		{
			GameObject _jewel = Instantiate(Jewel);
			_jewel.transform.position = Vector3.zero;
			_jewel.transform.rotation = Quaternion.identity;
			_jewel.GetComponent<Coin>().id = 0;
			_jewel.GetComponent<Coin>().TransTarget = _gamecontroller._TransTarget;
			// Integer division: a total of 100 over 3 gives 33 per jewel; with number 0 the loop
			// never runs, so nothing is divided.
			_jewel.GetComponent<Coin>().JewelNumber = total / number;
		}
	}

	private void Buy180Diamond()
	{
		IAPScript.purchaseProduct("com.ffs.tap.legends.540diamond", string.Empty);
		// Leaves this window in a static field of IAPScript after the purchase request.
		IAPScript.scrWindowsBank = this;
	}

	private void Buy500Diamond()
	{
		IAPScript.purchaseProduct("com.ffs.tap.legends.1500diamond", string.Empty);
		IAPScript.scrWindowsBank = this;
	}

	private void Buy1200Diamond()
	{
		IAPScript.purchaseProduct("com.ffs.tap.legends.3600diamond", string.Empty);
		IAPScript.scrWindowsBank = this;
	}

	private void Buy3100Diamond()
	{
		IAPScript.purchaseProduct("com.ffs.tap.legends.9300diamond", string.Empty);
		IAPScript.scrWindowsBank = this;
	}

	private void Buy6500Diamond()
	{
		IAPScript.purchaseProduct("com.ffs.tap.legends.19500diamond", string.Empty);
		IAPScript.scrWindowsBank = this;
	}

	private void Buy14000Diamond()
	{
		IAPScript.purchaseProduct("com.ffs.tap.legends.42000diamond", string.Empty);
		IAPScript.scrWindowsBank = this;
	}

	public GameController _gamecontroller;

	public TextMeshPro PriceChange1;

	public TextMeshPro PriceChange2;

	public GameObject Coin;

	public GameObject Crystal;

	public GameObject Jewel;
}
