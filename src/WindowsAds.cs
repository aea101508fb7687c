/*
 * Offers a bonus on each opening and grants it on OK. When a Heyzap incentivized ad is available,
 * OnEnable picks one of four larger rewards (types 5 to 8); otherwise RewardOffline picks one of
 * eight smaller ones (types 0 to 7). OnClickOK either shows a video and grants the reward from the
 * ad listener once it completes, or grants it at once; either way it then shrinks and deactivates
 * the window. OnU_AdsListener reads the shared Type, soul and isReady fields.
 */
using DG.Tweening;
using Heyzap;
using UnityEngine;

public class WindowsAds : MonoBehaviour
{
    public GameObject Jewel;
    public GameObject Gold;
    public GameObject Diamond;
    public GameController _gamecontroller;
    public Player PlayerScript;
    public GameObject Content;
    public tk2dSprite SpriteIcon;
    public TMPro.TextMeshPro txtBonus;
    public TMPro.TextMeshPro txtMess;
    /// <summary>
    /// Entry i holds i, so a random index into this array is also the reward type.
    /// </summary>
    private int[] TypeOfAward = { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
    private int Type;
    private int soul;
    /// <summary>
    /// Whether this opening uses the video path; it also selects the larger amounts in
    /// OnU_AdsListener.
    /// </summary>
    bool isReady;
    bool isClaimed;

	void OnEnable(){
        // Cleared on every opening so that the single claim OnClickOK allows starts over.
        isClaimed = false;
        if (HZIncentivizedAd.IsAvailable())
        {
            isReady = true;
            txtMess.text = "Watch a short video to receive the bonus?";
            // Random.Range with integers excludes the upper bound, so this picks index 5 to 8.
            Type = TypeOfAward[Random.Range(5, TypeOfAward.Length)];
            switch(Type)
            {
                case 5:
                    SpriteIcon.SetSprite("ui_icon_diamond");
                    txtBonus.text = "Bonus: 30 Diamonds";
                    break;
                case 6:
                    SpriteIcon.SetSprite("ui_jinbi");
                    txtBonus.text = "Bonus: " + Util.DoubleConvert(_gamecontroller.baseGold*50, 2);
                    break;
                case 7:
                    SpriteIcon.SetSprite("ui_icon_jinghua");
                    txtBonus.text = "Bonus: 20 Crystals";
                    break;
                case 8:
                    // Random hero index, used for the icon, the name and later the Soul prefab
                    // from _gamecontroller.Souls.
                    soul = Random.Range(0, HeroProperties.SoulName.Length);
                    SpriteIcon.SetSprite(HeroProperties.SoulName[soul]);
                    txtBonus.text = "Bonus: 5 Souls " + HeroProperties.Name[soul];
                    break;
            }
        }
        else
        {
            isReady = false;
            RewardOffline();
        }
        Content.transform.DOScale(Vector3.zero,0.25f).From().SetEase(Ease.OutBack,3);
	}

    void RewardOffline()
    {
        // The upper bound Length - 1 = 8 is excluded, so types 0 to 7 are possible and the soul
        // reward appears only with a video.
        Type = TypeOfAward[Random.Range(0, TypeOfAward.Length - 1)];
        switch (Type)
        {
            case 0:
                SpriteIcon.SetSprite("ui_skill_2_rect");
                txtBonus.text = "Bonus: Active Skill";
                break;
            case 1:
                SpriteIcon.SetSprite("ui_skill_3_rect");
                txtBonus.text = "Bonus: Active Skill";
                break;
            case 2:
                SpriteIcon.SetSprite("ui_skill_4_rect");
                txtBonus.text = "Bonus: Active Skill";
                break;
            case 3:
                SpriteIcon.SetSprite("ui_skill_5_rect");
                txtBonus.text = "Bonus: Active Skill";
                break;
            case 4:
                SpriteIcon.SetSprite("ui_skill_6_rect");
                txtBonus.text = "Bonus: Active Skill";
                break;
            case 5:
                SpriteIcon.SetSprite("ui_icon_diamond");
                txtBonus.text = "Bonus: 3 Diamonds";
                break;
            case 6:
                SpriteIcon.SetSprite("ui_jinbi");
                txtBonus.text = "Bonus: " + Util.DoubleConvert(_gamecontroller.baseGold * 10, 2);
                break;
            case 7:
                SpriteIcon.SetSprite("ui_icon_jinghua");
                txtBonus.text = "Bonus: 1 Crystals";
                break;
        }
    }

	void OnDisable () {
	
	}

	public void OnClickClose(){
		Content.transform.DOScale (Vector3.zero, 0.25f).SetEase (Ease.InBack).OnComplete (OnCompleteZoomOut);
	}

	/// <summary>
	/// Same close animation as OnClickClose, and no reward is granted.
	/// </summary>
	public void OnClickNo(){
		Content.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(OnCompleteZoomOut);
	}

	public void OnClickOK(){
        // One bonus a window: clicks during the zoom-out do nothing.
        if (isClaimed) return;
        isClaimed = true;
        if (isReady)
        {
            // Runs when the ad reports a state: only the complete state grants the reward, while
            // the incomplete state only creates a MobileNativeMessage.
            HZIncentivizedAd.AdDisplayListener listener = (state, tag) =>
            {
                if (state.Equals("incentivized_result_complete"))
                {
                    MobileNativeMessage msg = new MobileNativeMessage("Congratulations", "The Gift has been received successfully!");
                    OnU_AdsListener();
                }
                if (state.Equals("incentivized_result_incomplete"))
                {
                    MobileNativeMessage msg = new MobileNativeMessage("Opps", "Not completed Ads! Please try again!");
                }
            };
            // The listener is set before ShowVideoAds is called, so it is in place when a result
            // arrives.
            HZIncentivizedAd.SetDisplayListener(listener);
            AdmobScript.ShowVideoAds();
        }
        else
        {
            OnU_AdsListener();
        }
        // The window closes right away on both paths; on the video path the reward comes later
        // from the listener.
        Content.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(OnCompleteZoomOut);
	}

    void OnU_AdsListener()
    {
        // Types 0 to 4 each call a different PlayerScript skill method; types 5 to 8 spawn pickups
        // at the world origin with a controller target.
        switch (Type)
        {
            case 0:
                PlayerScript.PlaySkin2();
                break;
            case 1:
                PlayerScript.PlaySkin3();
                break;
            case 2:
                PlayerScript.PlaySkin4();
                break;
            case 3:
                PlayerScript.PlaySkin5();
                break;
            case 4:
                PlayerScript.PlaySkin6();
                break;
            case 5:
                for (int i = 0; i < (isReady ? 10 : 1); i++)
                {
                    var clone = Instantiate(Jewel) as GameObject;
                    clone.transform.position = Vector3.zero;
                    clone.transform.rotation = Quaternion.identity;
                    clone.GetComponent<Coin>().id = 0;
                    clone.GetComponent<Coin>().TransTarget = _gamecontroller._TransTarget;
                    // 10 pickups of 3 jewels each after a video, 1 without: the 30 or 3 the window shows.
                    clone.GetComponent<Coin>().JewelNumber = 3;
                }
                break;
            case 6:
                // For example, baseGold 1000 after a video gives 20 coins of 1000 * 50 / 20 = 2500
                // each.
                for (int i = 0; i < 20; i++)
                {
                    var clone = Instantiate(Gold) as GameObject;
                    clone.transform.position = Vector3.zero;
                    clone.transform.rotation = Quaternion.identity;
                    clone.GetComponent<Coin>().id = 1;
                    clone.GetComponent<Coin>().TransTarget = _gamecontroller._TransTarget;
                    // The total shown, 50 * baseGold after a video or 10 * baseGold without, is split
                    // over 20 coins.
                    clone.GetComponent<Coin>().GoldNumber = _gamecontroller.baseGold * (isReady ? 50 : 10) / 20;
                }
                break;
            case 7:
                for (int i = 0; i < (isReady ? 10 : 1); i++)
                {
                    var clone = Instantiate(Diamond) as GameObject;
                    clone.transform.position = Vector3.zero;
                    clone.transform.rotation = Quaternion.identity;
                    clone.GetComponent<Coin>().id = 2;
                    clone.GetComponent<Coin>().TransTarget = _gamecontroller._TransTarget;
                    // 10 pickups of 2 each after a video, 1 of 1 without: the 20 or 1 the window shows.
                    clone.GetComponent<Coin>().DiamondNumber = isReady ? 2 : 1;
                }
                break;
            case 8:
                // One soul pickup carrying 5 souls of the hero picked in OnEnable, aimed at
                // TransformEnemy rather than _TransTarget.
                var clone1 = Instantiate(_gamecontroller.Souls[soul]) as GameObject;
                clone1.transform.position = Vector3.zero;
                clone1.transform.rotation = Quaternion.identity;
                clone1.GetComponent<Soul>().ID = soul;
                clone1.GetComponent<Soul>().Number = 5;
                clone1.GetComponent<Soul>().Target = _gamecontroller.TransformEnemy;
                break;
        }
    }
    void OnCompleteZoomOut()
    {
        gameObject.SetActive(false);
        // Reset so that the From-zero pop in OnEnable has a full scale to grow to next time.
        Content.transform.localScale = Vector3.one;
    }
}
