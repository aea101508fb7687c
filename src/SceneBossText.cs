/*
 * A stage banner shrinks from triple scale in 0.25 seconds, fades out after a 0.5 second delay,
 * and is destroyed at 1.5 seconds.
 */
using UnityEngine;
using DG.Tweening;

//Class = Animated while changing stage.

public class SceneBossText : MonoBehaviour {
	private tk2dSprite _Sprite;

	void Start () {
		_Sprite = GetComponent<tk2dSprite> ();

		_Sprite.DOScale (new Vector3 (3, 3, 3), 0.25f).From ().SetEase (Ease.Linear);
		_Sprite.DOFade (0, 0.5f).SetDelay (0.5f).SetEase (Ease.Linear);
		DOTween.Sequence ().AppendInterval (1.5f).OnComplete (OnCompleteCallback);
	}

	void OnCompleteCallback(){
		Destroy (gameObject);
	}
}
