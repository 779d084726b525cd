/*
 * Runs the achievements popup. ShowAchis pauses the game, rebuilds the list and plays the pop-in
 * animation; HideAchis resumes time unless the options popup is open. The list comes from a pool
 * of box objects reused by index, one per achievement. Scrolling hides the up and down arrows or
 * plays their mini animation. Two unscaled seconds after the last scroll, Update shows again only
 * the arrows pointing where more content lies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIAchivements : MonoBehaviour
{
    public Animator animAchis;
    public GameObject prefabBoxAchi;
    public Transform parentContent;
    public Sprite[] iconsAchivements;
    public Image iconStore;
    public Text textSocial;
    public Sprite iconGoogle;
    public Sprite iconGameC;

    public Animator fletxaTop;
    public Animator fletxaBoT;
    public ScrollRect scrollFletxes;

    private List<GameObject> achiBoxes;
    // When the arrows go back to idle; 0 when nothing is pending.
    private float idleFletxaTime;

    public void HideAchis()
    {
        // Time resumes only when the options popup is not open, so closing this popup over options
        // leaves the game paused.
        if (!God.instance.ui.uiPopups.uiOptions.gameObject.activeSelf)
        {
            Time.timeScale = 1;
        }
        gameObject.SetActive(false);
        animAchis.Play("idle");
    }

    public void ShowAchis()
    {
        God.instance.ui.uiGlobal.uiGame.HidePanel();
        Time.timeScale = 0;
        openAchivements();
        Vector3 pos = parentContent.transform.localPosition;
        // Resets the content's vertical offset to 0, so a list scrolled earlier does not reopen
        // where it was left.
        parentContent.transform.localPosition = new Vector3(pos.x, 0, pos.z);
        gameObject.SetActive(true);
        animAchis.Play("PopupIn");
    }
    public void onScroll()
    {
        // Below level 10 the arrows are hidden and no idle timer is set.
        if (GameController.instance.Nivell < 10)
        {
            fletxaBoT.gameObject.SetActive(false);
            fletxaTop.gameObject.SetActive(false);
            return;
        }
        // The list pauses the game, so the timer runs on unscaled time.
        idleFletxaTime = Time.unscaledTime + 2;
        // The mini animation restarts only when it is not already playing, so continuous scrolling
        // does not reset it on every event.
        if (fletxaTop.gameObject.activeSelf)
        {
            if (!fletxaTop.GetCurrentAnimatorStateInfo(0).IsName("minifletxa"))
            {
                fletxaTop.Play("minifletxa", 0, 0f);
            }

        }

        if (fletxaBoT.gameObject.activeSelf)
        {
            if (!fletxaBoT.GetCurrentAnimatorStateInfo(0).IsName("minifletxa"))
            {
                fletxaBoT.Play("minifletxa", 0, 0f);
            }
        }
    }

    void Update()
    {
        // Zero means no pending timer; clearing it first makes the reset fire once per scroll
        // burst.
        if (idleFletxaTime > 0 && Time.unscaledTime >= idleFletxaTime)
        {
            idleFletxaTime = 0;
            backToIdleFletxa();
        }
    }

    private void backToIdleFletxa()
    {
        fletxaBoT.gameObject.SetActive(true);
        fletxaTop.gameObject.SetActive(true);
        // Near the bottom (position <= 0.1) the down arrow is hidden; near the top (>= 0.9) the up
        // arrow is hidden; in between both show.
        if (scrollFletxes.verticalNormalizedPosition <= 0.1f)
        {
            fletxaBoT.gameObject.SetActive(false);
        }
        else if (scrollFletxes.verticalNormalizedPosition >= 0.9f)
        {
            fletxaTop.gameObject.SetActive(false);
        }
        if (fletxaTop.gameObject.activeSelf)
        {
                fletxaTop.Play("appear",0,0f);
        }

        if (fletxaBoT.gameObject.activeSelf)
        {
                fletxaBoT.Play("appear",0,0f);
        }
    }

    public void openAchivements()
    {
        int achiNum = 0;

        iconStore.sprite = iconGoogle;
        textSocial.text = "G+ " + LocaleManager.getLiteral("_achievements");

        // Pool
        if (achiBoxes == null)
        {
            // The pool persists across openings, and boxes are matched to achievements by position
            // in the list.
            achiBoxes = new List<GameObject>();
        }

        foreach (Achivement achi in GameController.instance.achivementController.achivements)
        {
            GameObject achiBox;
            // Do we have more items lying around?
            if (achiNum < achiBoxes.Count && achiBoxes[achiNum] != null)
            {
                achiBox = achiBoxes[achiNum];
            }
            else
            {
                // If not create new instance
                achiBox = Instantiate(prefabBoxAchi);
            }
            // The icon is taken at the achievement's index, so iconsAchivements needs at least as
            // many sprites as there are achievements.
            achiBox.GetComponent<UIBoxAchivement>().updateData(achi, iconsAchivements[achiNum]);
            achiBox.transform.SetParent(parentContent);
            achiBox.transform.localScale = Vector3.one;
            // Scale, position and rotation are reset after reparenting so reused and new boxes get
            // the same layout transform.
            achiBox.transform.localPosition = Vector3.zero;
            achiBox.transform.localRotation = Quaternion.identity;

            // Add to pool only if it is not there
            if (!achiBoxes.Contains(achiBox))
            {
                achiBoxes.Add(achiBox);
            }

            achiBox.SetActive(true);
            achiNum++;
        }
    }
}
