/*
 * Static event hub that lets game scripts signal each other without references. Each event pairs a
 * delegate type with a Fire method that invokes subscribers only when at least one is registered,
 * so firing with no listeners does nothing. Subscriptions are static and outlive scenes, so a
 * listener must unsubscribe before it is destroyed or it keeps being called.
 */
using UnityEngine;

public class EventManager {
	public delegate void HeroArmyRankHandler();
	public static event HeroArmyRankHandler HeroArmyRankListener;
	
	public static void FireHeroArmyRankListener()
	{
		
		// Raising a field-like event with no subscribers would throw a NullReferenceException,
		// which is why every Fire method repeats this check.
		if (HeroArmyRankListener != null)
		{
			HeroArmyRankListener();
		}
	}
	
	public delegate void HeroStarArmyRankHandler();
	public static event HeroStarArmyRankHandler HeroStarArmyRankListener;
	
	public static void FireHeroStarArmyRankListener()
	{
		
		if (HeroStarArmyRankListener != null)
		{
			HeroStarArmyRankListener();
		}
	}
	
	/// <summary>
	/// The int passed to FireHeroUnlockListener reaches every subscriber unchanged as ID.
	/// </summary>
	public delegate void HeroUnlockHandler(int ID);
	public static event HeroUnlockHandler HeroUnlockListener;
	
	public static void FireHeroUnlockListener(int IntPrams)
	{
		
		if (HeroUnlockListener != null)
		{
			HeroUnlockListener(IntPrams);
		}
	}
	
	public delegate void HeroLevelUpHandler(int ID);
	public static event HeroLevelUpHandler HeroLevelUpListener;
	
	public static void FireHeroLevelUpListener(int IntPrams)
	{
		
		if (HeroLevelUpListener != null)
		{
			HeroLevelUpListener(IntPrams);
		}
	}
	
	/// <summary>
	/// The two ints are passed in order, the first as ID and the second as skin.
	/// </summary>
	public delegate void HeroSkillUnlockHandler(int ID, int skin);
	public static event HeroSkillUnlockHandler HeroSkillUnlockListener;
	
	public static void FireHeroSkillUnlockListener(int IntPrams, int IntPrams2)
	{
		
		if (HeroSkillUnlockListener != null)
		{
			HeroSkillUnlockListener(IntPrams, IntPrams2);
		}
	}
	
	public delegate void IsSoulHandler(bool BoolParams);
	public static event IsSoulHandler IsSoulListener;
	
	public static void FireIsSoulListener(bool BoolParams)
	{
		
		if (IsSoulListener != null)
		{
			IsSoulListener(BoolParams);
		}
	}
	
	public delegate void UI_OKGift_Handler();
	public static event UI_OKGift_Handler UI_OKGift_Listener;
	
	public static void Fire_UI_OKGift_Listener()
	{
		
		if (UI_OKGift_Listener != null)
		{
			UI_OKGift_Listener();
		}
	}
	public delegate void U_AdsHandler();
	public static event U_AdsHandler U_AdsListener;
	
	public static void Fire_U_AdsListener()
	{
		
		if (U_AdsListener != null)
		{
			U_AdsListener();
		}
	}
	/// <summary>
	/// One delegate type serves both tutorial events, so open and close handlers share this
	/// parameterless signature but are registered separately.
	/// </summary>
	public delegate void TutorialHandler();
	public static event TutorialHandler OpenTutorialListener;
	
	public static void FireOpenTutorialListener()
	{		
		if (OpenTutorialListener != null)
		{
			OpenTutorialListener();
		}
	}
	public static event TutorialHandler CloseTutorialListener;
	
	public static void FireCloseTutorialListener()
	{		
		if (CloseTutorialListener != null)
		{
			CloseTutorialListener();
		}
	}
	/// <summary>
	/// The coin events carry no amount. Coin raises the increase event after adding to
	/// GameVariables.Gold, so listeners read the new total from there.
	/// </summary>
	public delegate void CoinChangeHandler();
	
	public static event CoinChangeHandler IncreaseCoinListener;
	public static event CoinChangeHandler DescreaseCoinListener;
	
	public static void FireIncreaseCoinListener()
	{
		
		if (IncreaseCoinListener != null)
		{
			IncreaseCoinListener();
		}
	}
	
	public static void FireDescreaseCoinListener()
	{
		
		if (DescreaseCoinListener != null)
		{
			DescreaseCoinListener();
		}
	}
	
	public delegate void SoulChangeHandler();
	
	public static event SoulChangeHandler IncreaseSoulListener;
	public static event SoulChangeHandler DescreaseSoulListener;
	
	public static void FireIncreaseSoulListener()
	{
		
		if (IncreaseSoulListener != null)
		{
			IncreaseSoulListener();
		}
	}
	
	public static void FireDescreaseSoulListener()
	{
		
		if (DescreaseSoulListener != null)
		{
			DescreaseSoulListener();
		}
	}
	/// <summary>
	/// As with coins, Coin raises the increase event only when a pickup's DiamondNumber is above
	/// zero, and only after GameVariables.Diamond is updated.
	/// </summary>
	public delegate void DiamondChangeHandler();
		
	public static event DiamondChangeHandler IncreaseDiamondListener;
	public static event DiamondChangeHandler DescreaseDiamondListener;
		
	public static void FireIncreaseDiamondListener()
	{
			
		if (IncreaseDiamondListener != null)
		{
			IncreaseDiamondListener();
		}
	}

	public static void FireDescreaseDiamondListener()
	{
		
		if (DescreaseDiamondListener != null)
		{
			DescreaseDiamondListener();
		}
	}
}
