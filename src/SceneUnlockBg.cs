/*
 * Two sprites slide in over half a second, from 10 units left and 10 units right of their placed
 * positions; the object is destroyed after one second.
 */
using UnityEngine;
using DG.Tweening;

//Class = Animated while changing stage.

public class SceneUnlockBg : MonoBehaviour {
	public GameObject Sprite_1;
	public GameObject Sprite_2;

	void Start () {
		Sprite_1.transform.DOLocalMoveX (Sprite_1.transform.localPosition.x-10,0.5f,false).From().SetEase(Ease.Linear);
		Sprite_2.transform.DOLocalMoveX (Sprite_2.transform.localPosition.x+10,0.5f,false).From().SetEase(Ease.Linear);

		DOTween.Sequence ().AppendInterval (1).OnComplete (OnCompleteCallback);
	}

	void OnCompleteCallback(){
		Destroy (gameObject);
	}
}
