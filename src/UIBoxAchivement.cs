/*
 * Fills one achievement row. It shows the objective for the current level or a complete label, the
 * progress, the next reward, and one filled star per completed level. The reward button is enabled
 * only when a reward is available. claimReward asks the achievement controller to claim, then
 * redraws from the stored achievement and icon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIBoxAchivement : MonoBehaviour
{
    public Image icon;
    public Text title;
    public Text progress;
    public Text rewardText;
    public List<Image> starsFilled;
    public Button buttonReward;

    private Achivement achiRef;
    private Sprite iconRef;

    public void updateData(Achivement achi, Sprite _icon)
    {
        achiRef = achi;
        icon.sprite = _icon;
        iconRef = _icon;
        // level indexes objectives and rewards; once it reaches the objectives count the
        // achievement is shown as complete.
        if (achi.level < achi.objectives.Count)
        {
            title.text = LocaleManager.getLiteral(achi.literal_desc, "x", achi.objectives[achi.level].ToString());
        }
        else
        {
            title.text = LocaleManager.getLiteral ("_complete");
        }
        progress.text = GameController.instance.achivementController.getProgresString(achi.id);
        if (achi.level < achi.objectives.Count)
        {
            rewardText.text = achi.rewards[achi.level].ToString();
        }
        else
        {
            rewardText.text = string.Empty;
        }
        if (achi.isRewardAvailable)
        {
            buttonReward.interactable = true;
        }
        else
        {
            buttonReward.interactable = false;
        }
        // Stars are only switched on here, so starsFilled needs at least level entries.
        for (int i = 0; i < achi.level; i++)
        {
            starsFilled[i].gameObject.SetActive(true);
        }
    }

    public void claimReward()
    {
        GameController.instance.achivementController.claimReward(achiRef.id);
        updateData(achiRef, iconRef);
    }
}
