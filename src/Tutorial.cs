/*
 * Runs a numbered tutorial whose current step is GameVariables.TutorialIndex. When EventManager
 * raises the open event, the step's setup moves chosen UI objects onto the "Tutorial" layer,
 * narrows the tk2d camera's raycast mask to that layer, stops scroll swiping, calls the slider
 * toggle and, for some steps, switches the game into the Tutorial state. A hand pointer is then
 * shown and tweened to that step's target. The close event undoes what the step needs, hides the
 * hand and advances the index. The index moves on only at close, so opening again before closing
 * repeats the same step.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// Given a mask of only the Tutorial layer during setup, so just objects on that layer take
    /// touches; -1 (every bit set) gives input back to all layers.
    /// </summary>
    public tk2dUICamera UIManager;
    public UIController _UIController;
    public GameObject Hand_Tutorial;
    /// <summary>
    /// Read at TutorialIndex - 1, so element 0 is step 1's target; it needs an entry for every step
    /// reached, including steps with no setup case.
    /// </summary>
    public Transform[] TransformTutorial;
    public GameObject ScrollPlayer;
    public GameObject BtnUpgradePlayer;
    public GameObject ScrollHero;
    public GameObject BtnSwitchHero;
    public GameObject BtnHero0;
    public GameObject BtnHeroZeus;
    public GameObject BtnUpgradeZeus;
    public GameObject BtnCloseWindowSkill;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps a disabled tutorial from reacting to
    /// tutorial events.
    /// </summary>
    void OnEnable()
    {
        EventManager.OpenTutorialListener += OnOpenTutorialListener;
        EventManager.CloseTutorialListener += OnCloseTutorialListener;
    }

    void OnDisable()
    {
        EventManager.OpenTutorialListener -= OnOpenTutorialListener;
        EventManager.CloseTutorialListener -= OnCloseTutorialListener;
    }

    void OnOpenTutorialListener()
    {
        // Steps 4, 6 and 9 change no input setup (9 has no case at all) but still get the hand
        // below; unknown indices fall through the same way.
        switch (GameVariables.TutorialIndex)
        {
            case 1:
                // Step 1 only narrows the mask; its close does nothing, so the mask stays narrowed
                // until step 2 closes and resets it to -1.
                UIManager.AssignRaycastLayerMask(LayerMask.GetMask("Tutorial"));
                break;
            case 2:
                // Called only while _bSlider is false here and only while it is true in the close
                // handler, so each call comes from the opposite flag state.
                if (!UIController._bSlider)
                {
                    _UIController.onClickOutSlider();
                }
                ScrollPlayer.layer = LayerMask.NameToLayer("Tutorial");
                BtnUpgradePlayer.layer = LayerMask.NameToLayer("Tutorial");
                // With swiping off, the list cannot scroll, so the highlighted button stays where
                // the hand points.
                ScrollPlayer.GetComponent<tk2dUIScrollableArea>().allowSwipeScrolling = false;
                break;
            // Objects set here stay on the Tutorial layer through step 4, whose close puts them
            // back on layer 0.
            case 3:
                UIManager.AssignRaycastLayerMask(LayerMask.GetMask("Tutorial"));
                if (!UIController._bSlider)
                {
                    _UIController.onClickOutSlider();
                }
                ScrollPlayer.layer = LayerMask.NameToLayer("Tutorial");
                ScrollPlayer.GetComponent<tk2dUIScrollableArea>().allowSwipeScrolling = false;
                BtnSwitchHero.layer = LayerMask.NameToLayer("Tutorial");
                ScrollHero.layer = LayerMask.NameToLayer("Tutorial");
                ScrollHero.GetComponent<tk2dUIScrollableArea>().allowSwipeScrolling = false;
                BtnHero0.layer = LayerMask.NameToLayer("Tutorial");
                break;
            case 4:
                break;
            // Repeats step 3's setup; step 6's close undoes it and also calls the slider toggle
            // while _bSlider is true.
            case 5:
                UIManager.AssignRaycastLayerMask(LayerMask.GetMask("Tutorial"));
                if (!UIController._bSlider)
                {
                    _UIController.onClickOutSlider();
                }
                ScrollPlayer.layer = LayerMask.NameToLayer("Tutorial");
                ScrollPlayer.GetComponent<tk2dUIScrollableArea>().allowSwipeScrolling = false;
                BtnSwitchHero.layer = LayerMask.NameToLayer("Tutorial");
                ScrollHero.layer = LayerMask.NameToLayer("Tutorial");
                ScrollHero.GetComponent<tk2dUIScrollableArea>().allowSwipeScrolling = false;
                BtnHero0.layer = LayerMask.NameToLayer("Tutorial");
                break;
            case 6:
                break;
            case 7:
                // Steps 7, 8 and 11 only change game state, and each sets it back to Game at its
                // own close.
                GameManager.Instance.SetGameState(GameState.Tutorial);
                break;
            case 8:
                GameManager.Instance.SetGameState(GameState.Tutorial);
                break;
            // Layers set here stay in place through steps 11 to 13; only the game state is reset
            // at step 10's close, the rest at step 13's.
            case 10:
                GameManager.Instance.SetGameState(GameState.Tutorial);
                UIManager.AssignRaycastLayerMask(LayerMask.GetMask("Tutorial"));
                if (!UIController._bSlider)
                {
                    _UIController.onClickOutSlider();
                }
                ScrollPlayer.layer = LayerMask.NameToLayer("Tutorial");
                ScrollPlayer.GetComponent<tk2dUIScrollableArea>().allowSwipeScrolling = false;
                BtnSwitchHero.layer = LayerMask.NameToLayer("Tutorial");
                ScrollHero.layer = LayerMask.NameToLayer("Tutorial");
                ScrollHero.GetComponent<tk2dUIScrollableArea>().allowSwipeScrolling = false;
                BtnHeroZeus.layer = LayerMask.NameToLayer("Tutorial");
                break;
            case 11:
                GameManager.Instance.SetGameState(GameState.Tutorial);
                break;
            case 12:
                // Adds one more button to the layer already set up in step 10.
                BtnUpgradeZeus.layer = LayerMask.NameToLayer("Tutorial");
                break;
            case 13:
                BtnCloseWindowSkill.layer = LayerMask.NameToLayer("Tutorial");
                break;
        }

        // Runs after every setup, whatever the index, so each step shows the hand.
        Hand_Tutorial.SetActive(true);
        StartCoroutine(HandMove());
    }

    IEnumerator HandMove()
    {
        // The hand is visible for a quarter second before it starts moving.
        yield return new WaitForSeconds(0.25f);
        // Only x and y come from the target; z is fixed at -2. At step 3 the target is
        // TransformTutorial[2]; at (1, 2) the hand ends at (1.2, 2.4, -2) after a one-second
        // DOTween move.
        Vector3 pos = new Vector3(TransformTutorial[GameVariables.TutorialIndex - 1].position.x, TransformTutorial[GameVariables.TutorialIndex - 1].position.y, -2f);
        Hand_Tutorial.transform.DOMove(pos + new Vector3(0.2f, 0.4f, 0f), 1f);
    }

    void OnCloseTutorialListener()
    {
        switch (GameVariables.TutorialIndex)
        {
            case 1:
                break;
            case 2:
                GameManager.Instance.SetGameState(GameState.Game);
                // Layer 0 is Unity's Default layer, which takes these objects out of the
                // Tutorial-only mask.
                UIManager.AssignRaycastLayerMask(-1);
                BtnUpgradePlayer.layer = 0;
                ScrollPlayer.layer = 0;
                ScrollPlayer.GetComponent<tk2dUIScrollableArea>().allowSwipeScrolling = true;
                if (UIController._bSlider)
                {
                    _UIController.onClickOutSlider();
                }
                break;
            case 3:
                break;
            case 4:
                GameManager.Instance.SetGameState(GameState.Game);
                ScrollPlayer.layer = 0;
                ScrollPlayer.GetComponent<tk2dUIScrollableArea>().allowSwipeScrolling = true;
                BtnSwitchHero.layer = 0;
                ScrollHero.layer = 0;
                ScrollHero.GetComponent<tk2dUIScrollableArea>().allowSwipeScrolling = true;
                BtnHero0.layer = 0;
                break;
            case 5:
                break;
            case 6:
                GameManager.Instance.SetGameState(GameState.Game);
                if (UIController._bSlider)
                {
                    _UIController.onClickOutSlider();
                }
                ScrollPlayer.layer = 0;
                ScrollPlayer.GetComponent<tk2dUIScrollableArea>().allowSwipeScrolling = true;
                BtnSwitchHero.layer = 0;
                ScrollHero.layer = 0;
                ScrollHero.GetComponent<tk2dUIScrollableArea>().allowSwipeScrolling = true;
                BtnHero0.layer = 0;
                break;
            case 7:
                GameManager.Instance.SetGameState(GameState.Game);
                break;
            case 8:
                GameManager.Instance.SetGameState(GameState.Game);
                break;
            case 10:
                GameManager.Instance.SetGameState(GameState.Game);
                break;
            case 11:
                GameManager.Instance.SetGameState(GameState.Game);
                break;
            case 12:
                break;
            case 13:
                // Final cleanup: gives input back to all layers and returns every object set in
                // steps 10, 12 and 13 to layer 0.
                UIManager.AssignRaycastLayerMask(-1);
                if (UIController._bSlider)
                {
                    _UIController.onClickOutSlider();
                }
                ScrollPlayer.layer = 0;
                ScrollPlayer.GetComponent<tk2dUIScrollableArea>().allowSwipeScrolling = true;
                BtnSwitchHero.layer = 0;
                ScrollHero.layer = 0;
                ScrollHero.GetComponent<tk2dUIScrollableArea>().allowSwipeScrolling = true;
                BtnHeroZeus.layer = 0;
                BtnUpgradeZeus.layer = 0;
                BtnCloseWindowSkill.layer = 0;
                break;
        }
        Hand_Tutorial.SetActive(false);
        // Incremented after the switch so cleanup ran for the step being closed; the next open
        // sets up the following step.
        GameVariables.TutorialIndex++;
    }
}
