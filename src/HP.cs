using UnityEngine;
using DG.Tweening;
using TMPro;

/// <summary>
/// Floating damage number that grows, rises 2 units, fades over one second, then destroys itself.
/// </summary>
public class HP : MonoBehaviour {
	public TextMeshPro TxtHP;
	public double fHP;
	
	private void Start(){
		TxtHP.text = Util.DoubleConvert(fHP, 2);
		// The whole popup lasts 1 second: it grows for 0.5s, then scales back to 1 in the next 0.5s
		// while it rises and fades.
		DOTween.Sequence()
			.Insert(0, transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.5f))
			.Insert(0, transform.DOMoveY(transform.position.y + 2f, 1f).SetEase(Ease.Linear))
			.Insert(0.5f, transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f))
			.Insert(0, TxtHP.DOFade(0, 1f).SetEase(Ease.InBack))
			.OnComplete(OnComplete);
	}
	private void OnComplete(){
		Destroy(gameObject);
	}
}
