/*
 * Bobs the object up and down by 0.1 while enabled; a click hides it and sends HeroUltimate to the
 * parent.
 */
using DG.Tweening;
using UnityEngine;

public class Ultimate : MonoBehaviour
{
    private Vector3 StartPosition;

    void Awake()
    {
        // Saved once so that each enable restarts the yoyo from the same spot rather than from a
        // point left mid-tween.
        StartPosition = transform.localPosition;        
    }

    void OnEnable()
    {
        transform.localPosition = StartPosition;  
        transform.DOLocalMoveY(transform.localPosition.y + 0.1f, 1.0f, false).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear); 
    }
    void OnDisable()
    {
        transform.DOKill(false); 
    }

    public void OnClick()
    {
        gameObject.SetActive(false);
        transform.parent.gameObject.SendMessage("HeroUltimate", SendMessageOptions.DontRequireReceiver);
        if (GameVariables.TutorialIndex == 7)
        {
            EventManager.FireCloseTutorialListener();
            // Layer 0 takes the object back out of the tutorial layer once step 7 is done.
            gameObject.layer = 0;
        }
    }
}
