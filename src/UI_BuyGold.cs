/*
 * Pops Content in from zero scale when enabled; closing shrinks it, deactivates the object and
 * resets its scale to one for the next opening.
 */
using DG.Tweening;
using UnityEngine;

public class UI_BuyGold : MonoBehaviour
{
	public GameObject Content;

	void OnEnable(){
		Content.transform.DOScale (Vector3.zero, 0.25f).From ().SetEase (Ease.OutBack, 3);
	}

	
	public void OnClickClose(){
		Content.transform.DOScale (Vector3.zero, 0.25f).SetEase (Ease.InBack).OnComplete (OnCompleteZoomOut);
	}
	void OnCompleteZoomOut(){
		gameObject.SetActive (false);
		Content.transform.localScale = Vector3.one;
	}

	
}
