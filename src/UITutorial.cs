/*
 * Shows and hides the tutorial caption with In and Out animations, looking text up through
 * LocaleManager, and toggles a separate diamonds background.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITutorial : MonoBehaviour {


    public Text tutorialText;
    public GameObject imageDiamonds;
    public Animator anim;

    // Use this for initialization
    void Start () {
	
	}

    public void setTutorialText(string text)
    {
        anim.Play("In");
        // text is a localisation key, not the text to display.
        tutorialText.text = LocaleManager.getLiteral(text);
        tutorialText.gameObject.SetActive(true);
    }
    
    public void hideTutorialText()
    {
        anim.Play("Out");
        tutorialText.gameObject.SetActive(false);
    }

    public void setBGDiamonds()
    {
        imageDiamonds.SetActive(true);
    }
    public void hideBGDiamonds()
    {
        imageDiamonds.SetActive(false);
    }
}
