/*
 * Drives the mercenary panel from GameController state: mercenaryControl.mercenaries supplies
 * Mercenary components, playerProgression supplies costs and damage figures, and God.coins
 * supplies the balance. updateData is the single refresh path, called on enable and after each
 * levelUp. During the tutorial (state below 18) it fills only the first merc card; afterwards it
 * shows every unlocked card with affordability colours and the next unlock stage. allAnimsUnlocks
 * maps merc ids 1 to 10 onto the ten animsUnlocks arrays, so updateData (in bulk) and
 * unlockMercAddit (one at a time) can switch unlock markers on by id, while onScroll and
 * backToIdleFletxa debounce the scroll arrows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIMercenary : MonoBehaviour
{
    [Header("General")]

    public Text damageText;
    public Text currencyText;

    /// <summary>
    /// Parallel per-slot arrays: index a in each matches mercenaryControl.mercenaries[a].
    /// </summary>
    public GameObject[] mercGameobjects;
    public Text[] mercNames;
    public Text[] mercDescriptions;
    public Text[] mercLevels;
    public Text[] mercCosts;
    public Text[] mercUpgrades;
    public Button[] mercButtons;
    public Image[] mercPortraits;

    public GameObject emptyBox;
    public Text emptyBoxTitle;

    public GameObject popupInfoMerc;
    public Animator animMercInfo;
    public UIMercInfo uiInfoMerc;

    /// <summary>
    /// Unlock-marker animators per merc. Each numeric suffix is the merc id the array is stored
    /// under in allAnimsUnlocks, and each array needs at least six entries for updateData's loop.
    /// </summary>
    public Animator[] animsUnlocks1;
    public Animator[] animsUnlocks2;
    public Animator[] animsUnlocks3;
    public Animator[] animsUnlocks4;
    public Animator[] animsUnlocks5;
    public Animator[] animsUnlocks6;
    public Animator[] animsUnlocks7;
    public Animator[] animsUnlocks8;
    public Animator[] animsUnlocks9;
    public Animator[] animsUnlocks10;

    public Animator fletxaTop;
    public Animator fletxaBoT;
    public ScrollRect scrollFletxes;

    /// <summary>
    /// Built once in Start and looked up by merc.id, not by slot position.
    /// </summary>
    Dictionary<int, Animator[]> allAnimsUnlocks;
		
		/// <summary>
		/// Lets updateData build the map itself when OnEnable runs before Start, which Unity does
		/// on first activation.
		/// </summary>
		private bool hasInited = false;

    /// <summary>
    /// The hasInited and null-map guards stop the manual call from updateData and Unity's own Start
    /// call from rebuilding the map twice.
    /// </summary>
    void Start()
    {
				if(hasInited) return;
        if(allAnimsUnlocks == null)
        {
            allAnimsUnlocks = new Dictionary<int, Animator[]>();
            if(!allAnimsUnlocks.ContainsKey(1))
                allAnimsUnlocks[1] = animsUnlocks1;
            if (!allAnimsUnlocks.ContainsKey(2))
                allAnimsUnlocks[2] = animsUnlocks2;
            if (!allAnimsUnlocks.ContainsKey(3))
                allAnimsUnlocks[3] = animsUnlocks3;
            if (!allAnimsUnlocks.ContainsKey(4))
                allAnimsUnlocks[4] = animsUnlocks4;
            if (!allAnimsUnlocks.ContainsKey(5))
                allAnimsUnlocks[5] = animsUnlocks5;
            if (!allAnimsUnlocks.ContainsKey(6))
                allAnimsUnlocks[6] = animsUnlocks6;
            if (!allAnimsUnlocks.ContainsKey(7))
                allAnimsUnlocks[7] = animsUnlocks7;
            if (!allAnimsUnlocks.ContainsKey(8))
                allAnimsUnlocks[8] = animsUnlocks8;
            if (!allAnimsUnlocks.ContainsKey(9))
                allAnimsUnlocks[9] = animsUnlocks9;
            if (!allAnimsUnlocks.ContainsKey(10))
                allAnimsUnlocks[10] = animsUnlocks10;

        }
				hasInited = true;
    }

    /// <summary>
    /// Refreshes on every show and clears the new-merc indicator.
    /// </summary>
    void OnEnable()
    {
        updateData();
        GameController.instance.effectsController.hideNewMercIcon();
    }

    /// <summary>
    /// Returns the lowest unlock stage above the current one among all mercenaries, or 1000 when
    /// none remain. Example: at stage 20 with mercs at 25 and 40, the result is 25.
    /// </summary>
    private int getNextLevelUpgrade()
    {
        int levelUnlock = 1000;

        foreach (GameObject mercGameObject in GameController.instance.mercenaryControl.mercenaries)
        {
            Mercenary mercenary = mercGameObject.GetComponent<Mercenary>();
            if (mercenary.unlocksAtLevel > GameController.instance.Nivell)
            {
                if (mercenary.unlocksAtLevel < levelUnlock)
                {
                    levelUnlock = mercenary.unlocksAtLevel;
                }
            }
        }

        return levelUnlock;
    }

    public void hideEverything()
    {
        for (int a = 0; a < mercGameobjects.Length; a++)
        {
            mercGameobjects[a].SetActive(false);
        }

        emptyBox.SetActive(false);
    }

    public void onScroll()
    {
        // Below stage 15 both arrows stay hidden and no timer is scheduled. Above that, each
        // scroll restarts a 2-second Invoke of backToIdleFletxa by name.
        if (GameController.instance.Nivell < 15)
        {
            fletxaBoT.gameObject.SetActive(false);
            fletxaTop.gameObject.SetActive(false);
            return;
        }

        CancelInvoke("backToIdleFletxa");
        Invoke("backToIdleFletxa", 2);

        // Starts minifletxa only when it is not already the current state, so continuous scrolling
        // does not rewind it.
        if (fletxaTop.gameObject.activeSelf)
        {
            if (!fletxaTop.GetCurrentAnimatorStateInfo(0).IsName("minifletxa"))
            {
                fletxaTop.Play("minifletxa", 0, 0);
            }
        }

        if (fletxaBoT.gameObject.activeSelf)
        {
            if (!fletxaBoT.GetCurrentAnimatorStateInfo(0).IsName("minifletxa"))
            {
                fletxaBoT.Play("minifletxa", 0, 0);
            }
        }
    }

    private void backToIdleFletxa()
    {
        fletxaBoT.gameObject.SetActive(true);
        fletxaTop.gameObject.SetActive(true);

        // With 0 at the bottom and 1 at the top, 0.05 hides the bottom arrow, 0.95 hides the top
        // one, and middle positions keep both.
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
            fletxaTop.Play("appear", 0, 0);
        }

        if (fletxaBoT.gameObject.activeSelf)
        {
            fletxaBoT.Play("appear", 0, 0);
        }
    }

    public void updateData()
    {
				// OnEnable can reach here before Start on first activation, so the map is built on
				// demand.
				if(!hasInited) Start();

        if (!gameObject.activeSelf)
            return;

        // Tutorial path: all cards are hidden, total damage counts only unlocked mercs, and only
        // card 0 is filled.
        if (GameController.instance.tutorialController.tutorialState < 18)
        {
            hideEverything();
            double totalDmg = 0;
            for (int a = 0; a < mercGameobjects.Length; a++)
            {
                if (GameController.instance.mercenaryControl.mercenaries[a].GetComponent<Mercenary>().unlocksAtLevel <= GameController.instance.Nivell)
                {
                    totalDmg += GameController.instance.mercenaryControl.mercenaries[a].GetComponent<Mercenary>().damage;
                }
            }

            damageText.text = LocaleManager.getLiteral("_total_damage") + " " + NumberConvertor.formatNumber((float)totalDmg);
            currencyText.text = NumberConvertor.formatNumber(God.coins.Get());

            mercGameobjects[0].SetActive(true);
            mercNames[0].text = GameController.instance.mercenaryControl.mercenaries[0].GetComponent<Mercenary>().name;
            mercLevels[0].text = LocaleManager.getLiteral("_lvl") + " " + GameController.instance.mercenaryControl.mercenaries[0].GetComponent<Mercenary>().levelMerc;
            mercDescriptions[0].text = LocaleManager.getLiteral("_dmg") + " " + NumberConvertor.formatNumber((float)GameController.instance.playerProgression.getNextLevelMercInfo(GameController.instance.mercenaryControl.mercenaries[0].GetComponent<Mercenary>().levelMerc, GameController.instance.mercenaryControl.mercenaries[0].GetComponent<Mercenary>().id));
            mercPortraits[0].sprite = GameController.instance.mercenaryControl.mercenaries[0].GetComponent<Mercenary>().portrait;
            mercCosts[0].text = NumberConvertor.formatNumber((float)GameController.instance.playerProgression.getNextLevelMercCost(GameController.instance.mercenaryControl.mercenaries[0].GetComponent<Mercenary>().levelMerc + 1, GameController.instance.mercenaryControl.mercenaries[0].GetComponent<Mercenary>().id));
            // The upgrade label shows the damage gained from one level: getNextLevelMercInfo at
            // level + 1 minus its value at the current level. Example: 40 now and 55 next shows +
            // 15.
            float currentDps = (float)GameController.instance.playerProgression.getNextLevelMercInfo(GameController.instance.mercenaryControl.mercenaries[0].GetComponent<Mercenary>().levelMerc, GameController.instance.mercenaryControl.mercenaries[0].GetComponent<Mercenary>().id);
            float nextDps = (float)GameController.instance.playerProgression.getNextLevelMercInfo(GameController.instance.mercenaryControl.mercenaries[0].GetComponent<Mercenary>().levelMerc + 1, GameController.instance.mercenaryControl.mercenaries[0].GetComponent<Mercenary>().id);
            mercUpgrades[0].text = "+ " + NumberConvertor.formatNumber(nextDps - currentDps);
        }
        else
        {
            // Visibility follows the unlock stage, but the loops after this fill labels for every
            // slot up to each array's own length, locked or not.
            for (int a = 0; a < mercGameobjects.Length; a++)
            {
                if (GameController.instance.mercenaryControl.mercenaries[a].GetComponent<Mercenary>().unlocksAtLevel <= GameController.instance.Nivell)
                {
                    mercGameobjects[a].SetActive(true);
                }
                else
                {
                    mercGameobjects[a].SetActive(false);
                }

            }
            for (int a = 0; a < mercNames.Length; a++)
            {
                mercNames[a].text = GameController.instance.mercenaryControl.mercenaries[a].GetComponent<Mercenary>().name;
            }
            for (int a = 0; a < mercLevels.Length; a++)
            {
                mercLevels[a].text = LocaleManager.getLiteral("_lvl") + " " + GameController.instance.mercenaryControl.mercenaries[a].GetComponent<Mercenary>().levelMerc;
            }
            for (int a = 0; a < mercDescriptions.Length; a++)
            {
                mercDescriptions[a].text = LocaleManager.getLiteral("_dmg") + " " + NumberConvertor.formatNumber((float)GameController.instance.playerProgression.getNextLevelMercInfo(GameController.instance.mercenaryControl.mercenaries[a].GetComponent<Mercenary>().levelMerc, GameController.instance.mercenaryControl.mercenaries[a].GetComponent<Mercenary>().id));
            }

            for (int a = 0; a < mercPortraits.Length; a++)
            {
                mercPortraits[a].sprite = GameController.instance.mercenaryControl.mercenaries[a].GetComponent<Mercenary>().portrait;
            }
            for (int a = 0; a < mercCosts.Length; a++)
            {
                double costAuxiliar = GameController.instance.playerProgression.getNextLevelMercCost(GameController.instance.mercenaryControl.mercenaries[a].GetComponent<Mercenary>().levelMerc + 1, GameController.instance.mercenaryControl.mercenaries[a].GetComponent<Mercenary>().id);
                mercCosts[a].text = NumberConvertor.formatNumber((float)costAuxiliar);
                // Button text is white when coins cover the cost and dark red otherwise; buttons
                // without a Text child are skipped.
                if (God.coins.Get() >= costAuxiliar)
                {
                    if (mercButtons[a].GetComponentInChildren<Text>())
                    {
                        mercButtons[a].GetComponentInChildren<Text>().color = new Color32(255, 255, 255, 255);
                    }
                }
                else
                {
                    if (mercButtons[a].GetComponentInChildren<Text>())
                    {
                        mercButtons[a].GetComponentInChildren<Text>().color = new Color32(100, 0, 0, 255);
                    }
                }
            }
            for (int a = 0; a < mercUpgrades.Length; a++)
            {
                float currentDps = (float)GameController.instance.playerProgression.getNextLevelMercInfo(GameController.instance.mercenaryControl.mercenaries[a].GetComponent<Mercenary>().levelMerc, GameController.instance.mercenaryControl.mercenaries[a].GetComponent<Mercenary>().id);
                float nextDps = (float)GameController.instance.playerProgression.getNextLevelMercInfo(GameController.instance.mercenaryControl.mercenaries[a].GetComponent<Mercenary>().levelMerc + 1, GameController.instance.mercenaryControl.mercenaries[a].GetComponent<Mercenary>().id);
                mercUpgrades[a].text = LocaleManager.getLiteral("_dmg") + " +" + NumberConvertor.formatNumber(nextDps - currentDps);
            }

            // Switches on the marker for each unlocked bonus but never switches one off here. Each
            // merc needs at least six entries in mercUnlocks[merc.id] and an animsUnlocks array
            // stored under its id.
            for (int a = 0; a < GameController.instance.mercenaryControl.mercenaries.Length; a++)
            {
                Mercenary merc = GameController.instance.mercenaryControl.mercenaries[a].GetComponent<Mercenary>();
                for (int b = 0; b < 6; b++)
                {
                    MercenaryUnlock auxUnlock = GameController.instance.mercenaryControl.mercUnlocks[merc.id][b];
                    if (auxUnlock.isUnlocked)
                    {
                        allAnimsUnlocks[merc.id][b].gameObject.SetActive(true);
                    }
                }
            }

            // A result of 1000 from getNextLevelUpgrade means no mercenary is left to unlock;
            // otherwise the title shows the stage from a second, identical call.
            if (getNextLevelUpgrade() != 1000)
            {
                emptyBox.SetActive(true);
                emptyBoxTitle.text = LocaleManager.getLiteral("_next_merc") + ": " + LocaleManager.getLiteral("_stage") + " " + getNextLevelUpgrade();
            }
            else
            {
                emptyBox.SetActive(false);
            }

            // Total damage sums only the mercs already unlocked at the current stage.
            double totalDmg = 0;
            for (int a = 0; a < mercGameobjects.Length; a++)
            {
                if (GameController.instance.mercenaryControl.mercenaries[a].GetComponent<Mercenary>().unlocksAtLevel <= GameController.instance.Nivell)
                {
                    totalDmg += GameController.instance.mercenaryControl.mercenaries[a].GetComponent<Mercenary>().damage;
                }
            }

            damageText.text = LocaleManager.getLiteral("_total_damage") + " " + NumberConvertor.formatNumber((float)totalDmg);
            currencyText.text = NumberConvertor.formatNumber(God.coins.Get());
        }
    }

    /// <summary>
    /// Plays the unlock animation for one marker while the panel is visible. When the panel is
    /// hidden it returns early, and the next updateData turns the marker on through isUnlocked,
    /// without the animation.
    /// </summary>
    public void unlockMercAddit(Mercenary merc, int posUnlock)
    {
        if (!gameObject.activeSelf) return;

        allAnimsUnlocks[merc.id][posUnlock].gameObject.SetActive(true);
        allAnimsUnlocks[merc.id][posUnlock].Play("UpgradeMerc");
    }

    /// <summary>
    /// Advances the tutorial at step 7 before leveling, then refreshes.
    /// </summary>
    public void levelUp(int mercPos)
    {
        if (GameController.instance.tutorialController.tutorialState == 7)
        {
            GameController.instance.tutorialController.increaseState();
            GameController.instance.tutorialController.playState();
        }

        GameController.instance.mercenaryControl.levelUpMerc(mercPos);

        updateData();
    }

    /// <summary>
    /// posMerc is a slot index into mercenaries; the popup is activated and animated before
    /// uiInfoMerc fills it.
    /// </summary>
    public void openPopupInfoMerc(int posMerc)
    {
        Mercenary merc = GameController.instance.mercenaryControl.mercenaries[posMerc].GetComponent<Mercenary>();

        popupInfoMerc.SetActive(true);
        animMercInfo.Play("PopupIn");
        uiInfoMerc.updateData(merc);
    }
}
