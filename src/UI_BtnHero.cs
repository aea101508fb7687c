/*
 * Button for one hero chosen by HeroID: Start sets its icon and name, and a click opens a new-hero
 * window for that hero and sets its Unlocks entry to -1.
 */
using UnityEngine;

public class UI_BtnHero : MonoBehaviour
{
    public int HeroID;
    public tk2dSprite SpriteIcon;
    public TMPro.TextMeshPro TextHeroName;
    public GameObject UI_New_Hero;
    
    void Start()
    {
        SpriteIcon.SetSprite(HeroProperties.HeroName[HeroID]);
        TextHeroName.text = HeroProperties.Name[HeroID];
    }

    public void OnClickOpen()
    {
        var clone = Instantiate(UI_New_Hero) as GameObject;
        clone.GetComponent<WindowsNewHero>().IndexNewHero = 2;
        clone.GetComponent<WindowsNewHero>().iDUnlock = HeroID;
        clone.GetComponent<WindowsNewHero>().target = gameObject;
        GameVariables.Unlocks[HeroID] = -1;
        // At tutorial step 8, the window's BtnNewHero child moves to the Tutorial layer, then the
        // tutorial is closed and reopened.
        if (GameVariables.TutorialIndex == 8)
        {
            (clone.transform.FindChild("BtnNewHero")).gameObject.layer = LayerMask.NameToLayer("Tutorial");
            EventManager.FireCloseTutorialListener();
            EventManager.FireOpenTutorialListener();
        }
    }
}
