/*
 * Shows a ten-slot gift pack with random contents, then pays it. Start fixes in iItem how many of
 * the ten slots each of four kinds gets, and pops the window in. When the pop-in ends, SpawnItem
 * fills a 5 by 2 grid one slot every 0.1 seconds. Each slot draws a kind whose quota is left,
 * rolls an amount (and a hero id where needed), shows it and records an ItemTemp in ListTemp. OK
 * appears only after the tenth slot and pays every recorded ItemTemp; the shrink tween then fires
 * the OK-gift event and destroys the window.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using TMPro;

public class WindowsUI50 : MonoBehaviour {
//=========================================
	public GameObject Content;
	public GameObject UI_Item;
	public GameObject OK;

	private int soulNumber = 0;
	private int skillNumber = 0;
	private int diamondNumber = 0;
	private int crystalNumber = 0;

	public GameObject Jewel;
	public GameObject Diamond;

	private GameController _gamecontroller;

	private List<ItemTemp> ListTemp;

	/// <summary>
	/// Possible amounts per slot, one picked at random: hero souls 1 or 3, crystals 1, 3 or 5,
	/// diamonds 10 or 50, skill items 1.
	/// </summary>
	private int[] NhanVat = { 1, 3 };
	private int[] NgocXanh = { 1, 3, 5 };
	private int[] NgocTim = { 10, 50 };
	private int[] Skill = { 1 };

	/// <summary>
	/// Slot quotas per kind, indexed like the draw in SpawnItem: 0 hero souls, 1 skill items, 2
	/// diamonds, 3 crystals.
	/// </summary>
	private int[] iItem = new int[4];

//=========================================
	private void Start () {
		ListTemp = new List<ItemTemp> ();

		_gamecontroller = GameObject.FindGameObjectWithTag ("_GameController").GetComponent<GameController>();
		Content.transform.DOScale(Vector3.zero, 0.25f).From ().SetEase (Ease.OutBack, 3).OnComplete (OnCompleteZoomIn);

		iItem [0] = UnityEngine.Random.Range (2, 5);
		iItem [1] = UnityEngine.Random.Range (0, 2);
		iItem [2] = UnityEngine.Random.Range (0, 4);
		// Random.Range with ints excludes the max, so the first three are 2 to 4, 0 to 1 and 0 to
		// 3, and crystals get the rest: rolls 3, 1, 2 leave 10 - 6 = 4. The sum is always 10, so
		// each of the ten draws finds a quota above zero.
		iItem [3] = 10 - (iItem [0] + iItem [1] + iItem [2]);
	}

	public void OnClickOK() {
		// OK hides at once, so the pack is paid on the first click only.
		OK.SetActive (false);
		AudioController.Instance.PlayAudio (AudioController.Instance.effect_get_item);
		Content.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(OnCompleteZoomOut);
		for (int i = 0; i < ListTemp.Count; i++) {
			// Type 1 spawns one soul pickup per unit, 2 adds straight to HeroItem with no pickup,
			// 3 spawns Jewel pickups and 4 spawns Diamond pickups.
			switch (ListTemp[i].Type) {
			case 1:
				for (int j = 0; j < ListTemp[i].Number; j++) {
					GameObject _soul = Instantiate (_gamecontroller.Souls [ListTemp[i].ID]) as GameObject;
					_soul.transform.position = Vector3.zero;
					_soul.transform.rotation = Quaternion.identity;

					_soul.GetComponent<Soul> ().ID = ListTemp[i].ID;
					_soul.GetComponent<Soul> ().Number = 1;
					_soul.GetComponent<Soul> ().Target	= _gamecontroller.TransformEnemy;
				}
			break;
			case 2:	//Skill
				HeroProperties.HeroItem[ListTemp[i].ID] += ListTemp[i].Number;
			break;
			case 3:	//Jewel
				for (int j = 0; j < ListTemp[i].Number; j++) {	
					GameObject _jewel = Instantiate (Jewel) as GameObject;
					_jewel.transform.position = Vector3.zero;
					_jewel.transform.rotation = Quaternion.identity;

					_jewel.GetComponent<Coin> ().id = 0;
					_jewel.GetComponent<Coin> ().TransTarget = _gamecontroller._TransTarget;
					_jewel.GetComponent<Coin> ().JewelNumber = 1;
				}
			break;
			case 4:	//Diamond
				for (int j = 0; j < ListTemp[i].Number; j++) {
					GameObject _diamond = Instantiate (Diamond) as GameObject;
					_diamond.transform.position = Vector3.zero;
					_diamond.transform.rotation = Quaternion.identity;

					_diamond.GetComponent<Coin> ().id = 2;
					_diamond.GetComponent<Coin> ().TransTarget = _gamecontroller._TransTarget;
					_diamond.GetComponent<Coin> ().DiamondNumber = 1;
				}
			break;
			}
		}
	}

	private void OnCompleteZoomIn () {
		StartCoroutine (SpawnItem ());
	}

	IEnumerator SpawnItem () {	
		List<int> temp = new List<int>();
		for (int i = 0; i < 10; i++) {
			temp.Clear ();
			for (int j = 0; j < iItem.Length; j++) {
				if (iItem [j] > 0) temp.Add (j);
			}
			// temp holds the kinds with quota left, so each of them is equally likely, whatever
			// its remaining count.
			int rd = temp[UnityEngine.Random.Range(0, temp.Count)];

			GameObject UI_Item_Clone = Instantiate (UI_Item) as GameObject;
			UI_Item_Clone.transform.parent = Content.transform;
			// Slots 0 to 4 fill the top row and 5 to 9 the bottom, 1.2 apart from x = -2.4: slot 7
			// sits at (0, -0.7).
			if (i < 5)
				UI_Item_Clone.transform.localPosition = new Vector3 (-2.4f + i * 1.2f, 0.7f, 0);
			else
				UI_Item_Clone.transform.localPosition = new Vector3 (-2.4f + (i % 5) * 1.2f, -0.7f, 0);

			UI_Item_Clone.transform.rotation = Quaternion.identity;

			switch (rd) {
			case 0:	//NhanVat
				soulNumber = NhanVat [UnityEngine.Random.Range (0, NhanVat.Length)];
				iItem [0]--;
				// Hero ids run 0 to 29, so HeroName, Name and ItemName need at least 30 entries.
				int id1 = UnityEngine.Random.Range (0, 30);
				UI_Item_Clone.transform.FindChild("item").GetComponent<tk2dSprite>().SetSprite(HeroProperties.HeroName[id1]);
				UI_Item_Clone.transform.FindChild("txt").GetComponent<tk2dTextMesh>().text = soulNumber.ToString();
				UI_Item_Clone.transform.FindChild("txtName").GetComponent<TextMeshPro>().text = "<#00ff00ff>" + HeroProperties.Name[id1] + "</color>";
				ListTemp.Add(new ItemTemp(id1, 1, soulNumber));
			break;
			case 1:	//Skill Hero
				skillNumber = Skill [UnityEngine.Random.Range (0, Skill.Length)];
				iItem [1]--;
				int id2 = UnityEngine.Random.Range (0, 30);
				UI_Item_Clone.GetComponent<tk2dSprite> ().SetSprite ("ui_icon_frame_purple");
				UI_Item_Clone.transform.FindChild ("item").GetComponent<tk2dSprite> ().SetSprite (ReturnString (id2) + "0008");
				UI_Item_Clone.transform.FindChild ("item").GetComponent<tk2dSprite> ().scale = new Vector3 (1.3f, 1.3f, 1.0f);
				UI_Item_Clone.transform.FindChild ("txt").GetComponent<tk2dTextMesh> ().text = skillNumber.ToString();
				UI_Item_Clone.transform.FindChild ("txtName").GetComponent<TextMeshPro> ().text = "<#ff0080ff>" + HeroProperties.ItemName[id2] + "</color>";
				ListTemp.Add(new ItemTemp(id2, 2, skillNumber));
			break;
			case 2:	//Ngoc Tim
				diamondNumber = NgocTim [UnityEngine.Random.Range (0, NgocTim.Length)];
				iItem [2]--;
				UI_Item_Clone.transform.FindChild("item").GetComponent<tk2dSprite>().SetSprite("ui_get_item_diamond");
				UI_Item_Clone.transform.FindChild("txt").GetComponent<tk2dTextMesh>().text = diamondNumber.ToString();
				UI_Item_Clone.transform.FindChild("txtName").GetComponent<TextMeshPro>().text = "<#00ff00ff>Diamond</color>";
				ListTemp.Add(new ItemTemp(-1, 3, diamondNumber));
			break;
			case 3:	//Ngoc Xanh
				crystalNumber = NgocXanh [UnityEngine.Random.Range (0, NgocXanh.Length)];
				iItem [3]--;
				UI_Item_Clone.transform.FindChild("item").GetComponent<tk2dSprite>().SetSprite("ui_get_item_jinghua");
				UI_Item_Clone.transform.FindChild("txt").GetComponent<tk2dTextMesh>().text = crystalNumber.ToString();
				UI_Item_Clone.transform.FindChild("txtName").GetComponent<TextMeshPro>().text = "<#00ff00ff>Crystal</color>";
				ListTemp.Add(new ItemTemp(-1, 4, crystalNumber));
			break;
			}

			yield return new WaitForSeconds (0.1f);
		}

		OK.SetActive (true);
	}

	private void OnCompleteZoomOut () {
		EventManager.Fire_UI_OKGift_Listener ();

		this.gameObject.SetActive (false);
		Destroy (this.gameObject);
		Content.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Builds the four-digit sprite prefix that SpawnItem appends "0008" to. Ids 0 to 8 give 2001
	/// to 2009 and 9 to 21 give 2010 to 2022. Ids 22 to 28 use heroID - 19 and give 2003 to 2009,
	/// and 29 gives 2010, so hero 25 gets sprite 20060008.
	/// </summary>
	private string ReturnString (int heroID) {
		string str = string.Empty;
		if (heroID + 1 < 10) {
			str = "200" + (heroID + 1);
		} else {
			if (heroID + 1 > 22 && heroID + 1 < 30) {
				str = "200" + (heroID - 19);
			} else if (heroID + 1 > 29) {
				str = "20" + (heroID - 19);
			} else
				str = "20" + (heroID + 1);
		}

		return str;
	}
}

/// <summary>
/// One recorded slot: ID is the hero index or -1 for currencies, Type the payout case in OnClickOK,
/// Number the amount.
/// </summary>
class ItemTemp {
	public int ID;
	public int Type;
	public int Number;

	public ItemTemp (int _id, int _type, int _number) {
		this.ID = _id;
		this.Type = _type;
		this.Number	= _number;
	}
}
