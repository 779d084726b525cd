/*
 * Fills and toggles a mercenary detail popup. updateData copies a merc's name, portrait and
 * per-unlock rows from mercenaryControl.mercUnlocks[merc.id], while ShowOptions and closePopup
 * switch the popup on and off with its animator.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIMercInfo : MonoBehaviour
{
    public Animator animMercInfo;

    [Header("Useful")]
    public Sprite[] spritesIcons;
    public Sprite[] spritesMercs;

    [Header("References")]
    public Text titleMerc;
    public Image imageMerc;

    public Image[] iconsUnlocks;
    public Text[] textsUnlocks;
    public Text[] textsValue;
    public Text[] textsLevelUnlocks;
    public Image[] backgroundUnlocks;

    /// <summary>
    /// Nothing reads or writes this field.
    /// </summary>
    List<int> availableImages;

    /// <summary>
    /// Row i of each array matches mercUnlocks[i], so the UI arrays must be at least as long as the
    /// merc's unlock list; rows whose textsUnlocks entry is null are skipped.
    /// </summary>
    public void updateData(Mercenary merc)
    {
        titleMerc.text = merc.name;
        imageMerc.sprite = merc.portrait;

        List<MercenaryUnlock> mercUnlocks = GameController.instance.mercenaryControl.mercUnlocks[merc.id];

        for (int i = 0; i < mercUnlocks.Count; i++)
        {
            if (textsUnlocks[i] != null)
            {
                // Values above 100 are shown with 100 subtracted, so 150 shows +50% and 25 shows
                // +25%.
                int valor = mercUnlocks[i].value <= 100 ? mercUnlocks[i].value : mercUnlocks[i].value - 100;
                textsUnlocks[i].text = LocaleManager.getLiteral(mercUnlocks[i].description);
                textsValue[i].text = "+" + valor + "%";
                // Locked unlocks show the required level over a faded background (alpha 115).
                // Reached ones show the icon found by using the unlockType enum value as an index
                // into spritesIcons.
                if (mercUnlocks[i].levelUnlock > merc.levelMerc)
                {
                    textsLevelUnlocks[i].text = mercUnlocks[i].levelUnlock.ToString();
                    textsLevelUnlocks[i].gameObject.SetActive(true);
                    iconsUnlocks[i].gameObject.SetActive(false);
                    backgroundUnlocks[i].color = new Color32(255, 255, 255, 115);
                }
                else
                {
                    backgroundUnlocks[i].color = Color.white;
                    iconsUnlocks[i].gameObject.SetActive(true);
                    iconsUnlocks[i].sprite = spritesIcons[(int)mercUnlocks[i].unlockType];
                    textsLevelUnlocks[i].gameObject.SetActive(false);
                }
            }
        }
    }

    public void closePopup()
    {
        gameObject.SetActive(false);
        animMercInfo.Play("idle");
    }

    /// <summary>
    /// Activates the object before playing PopupIn, so the animator is running when the clip
    /// starts.
    /// </summary>
    public void ShowOptions()
    {
        gameObject.SetActive(true);
        animMercInfo.Play("PopupIn");
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
