/*
 * Slides a tutorial bubble in and out. On tutorial step 1, Start shows Content and moves the icon
 * and box in from offsets, revealing the text when they arrive. DOOut slides them back out, then
 * sets the Game state, fires the open-tutorial event and hides Content. Both do nothing while
 * Content is inactive.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

//Class = Tutorial screen bubble animated.

public class TalkShow : MonoBehaviour {
	public GameObject Content;
	public GameObject Icon;
	public GameObject TalkBox;
	public TextMeshPro TxtTalk;

	void Start () {
		if (GameVariables.TutorialIndex == 1) {
			Content.SetActive (true);
			DOIn ();
		}
	}

	public void DOIn(){
		if (Content.activeInHierarchy) {
			Icon.transform.DOLocalMoveX (-3f, 0.5f).From ().SetEase (Ease.Linear);
			TalkBox.transform.DOLocalMoveX (20f, 0.5f).From ().SetEase (Ease.Linear).OnComplete (InOnComplete);
		}
	}

	public void DOOut(){
		if (Content.activeInHierarchy) {
			Icon.transform.DOLocalMoveX (-3f, 0.5f).SetEase (Ease.Linear);
			TalkBox.transform.DOLocalMoveX (20f, 0.5f).SetEase (Ease.Linear).OnComplete (OutOnComplete);
		}
	}

	void InOnComplete(){
		TxtTalk.gameObject.SetActive (true);
	}

	void OutOnComplete(){
		GameManager.Instance.SetGameState (GameState.Game);
		EventManager.FireOpenTutorialListener();
		Content.SetActive (false);
	}
}
