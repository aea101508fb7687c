/*
 * Shows a floating "+N Name Soul" label with an icon. The fields are set by the spawner before
 * Start runs. After half a second the label rises one unit, and it is destroyed at 1.25 seconds.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

//Class = Animated while soul from hero is overhead  .

public class SoulMessage : MonoBehaviour {
	public tk2dSprite IconSoul;
	public TextMeshPro TxtMessage;
	public string SpriteName;
	public string SoulName;
	public int SoulNumber;
	
	void Start () {
		IconSoul.SetSprite(SpriteName);
		TxtMessage.text = "+" + SoulNumber + " " + SoulName + " Soul";
		transform.DOMoveY (transform.position.y + 1f, 0.5f, false).SetDelay (0.5f).SetEase (Ease.Linear);
		DOTween.Sequence ().AppendInterval (1.25f).OnComplete (OnCompleteCallback);
	}

	void OnCompleteCallback(){
		Destroy (gameObject);
	}
}
