/*
 * Shows the relic screen: prestige shards, the next relic's price, one box per owned relic and the
 * summed damage bonuses for heroes and mercs. updateData reads the controllers on GameController
 * and reuses or creates boxes by index. onScroll and backToIdleFletxa switch the fletxaTop and
 * fletxaBoT indicators while the list moves and restore them two seconds after the last scroll.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class UIRelics : MonoBehaviour
{
    [Header("General")]
    public Text currencyText;
    public Text dmgHeroesText, dmgMercsText;
    [Header("New Relic")]
    public Text costNew;
    public GameObject boxBuy;
    [Header("Owned Relics")]
    public GameObject prefabBox;
    public Sprite[] icons;
    [HideInInspector] public List<GameObject> relicBoxes;
    [Header("Other")]
    public Animator fletxaTop, fletxaBoT;
    public UnityEngine.UI.ScrollRect scrollFletxes;

    // Use this for initialization
    void Start()
    {
        // Guards against a null list before updateData adds boxes to it.
        if (relicBoxes == null)
        {
            relicBoxes = new List<GameObject>();
        }
        updateData();
    }

    public void buyNewRelic()
    {
        // At tutorial state 20 a purchase also advances and plays the next tutorial step before
        // the relic is bought.
        if (GameController.instance.tutorialController.tutorialState == 20)
        {
            GameController.instance.tutorialController.increaseState();
            GameController.instance.tutorialController.playState();
        }
        GameController.instance.relicsController.buyNewRelic();
    }

    public void onScroll()
    {
        // With two or fewer relics both indicators stay hidden and no timer is set.
        if (GameController.instance.relicsController.ownedRelics.Count <= 2)
        {
            fletxaBoT.gameObject.SetActive(false);
            fletxaTop.gameObject.SetActive(false);
            return;
        }

        // Cancelling first restarts the two-second wait on every scroll event, so backToIdleFletxa
        // runs only after scrolling has stopped for two seconds.
        CancelInvoke("backToIdleFletxa");
        Invoke("backToIdleFletxa", 2f);

        if (fletxaTop.gameObject.activeSelf)
        {
            // minifletxa starts from its first frame only when it is not already playing, so
            // repeated scroll events don't keep restarting it.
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

    void backToIdleFletxa()
    {
        fletxaBoT.gameObject.SetActive(true);
        fletxaTop.gameObject.SetActive(true);
        // verticalNormalizedPosition runs from 0 at the bottom to 1 at the top, so near the bottom
        // (<= 0.1) the bottom indicator is hidden and near the top (>= 0.9) the top one.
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
            fletxaTop.Play("appear", 0, 0f);
        }

        if (fletxaBoT.gameObject.activeSelf)
        {
            fletxaBoT.Play("appear", 0, 0f);
        }
    }

    public void updateData()
    {
        currencyText.text = NumberConvertor.formatNumber((float)GameController.instance.prestigeController.PrestigeShards);
        costNew.text = NumberConvertor.formatNumber(GameController.instance.prestigeController.costActual);
        float dmgHeroes = 0;
        float dmgMercs = 0;

        // The buy box is hidden once the owned count reaches the number of entries in relicsCost.
        if (GameController.instance.relicsController.ownedRelics.Count >= GameController.instance.prestigeController.relicsCost.Length)
        {
            boxBuy.SetActive(false);
        }
        else
        {
            boxBuy.SetActive(true);
        }

        for (int i = 0; i < GameController.instance.relicsController.ownedRelics.Count; i++)
        {
            Relic r = GameController.instance.relicsController.ownedRelics[i];
            if (r.relicType == Relic.RelicType.Ability)
            {
                if (r.additionals != null && r.additionals.Count > 0)
                {
                    // additionals holds a value per level with 100 as the base, so a relic at
                    // level 3 with additionals[2] = 125 adds 25 to the bonus; level must be at
                    // least 1.
                    dmgHeroes += r.additionals[r.level - 1] - 100;
                }
            }
            else if (r.relicType == Relic.RelicType.General)
            {
                if (r.additionals != null && r.additionals.Count > 0)
                {
                    dmgMercs += r.additionals[r.level - 1] - 100;
                }
            }

            // Boxes match relics by index: a missing box is cloned from prefabBox under the same
            // parent and an existing one is refreshed; boxes past the owned count are left as they
            // are.
            if (i >= relicBoxes.Count) //Box creation
            {
                GameObject box = Instantiate(prefabBox);
                // Scale is reset after reparenting because SetParent keeps the world scale by
                // default, which can leave the clone resized.
                box.transform.SetParent(prefabBox.transform.parent);
                box.transform.localScale = Vector3.one;

                int id = GameController.instance.relicsController.ownedRelics[i].id;
                // An id past the end of icons falls back to icon 0.
                if (id >= icons.Length)
                {
                    id = 0;
                }
                box.GetComponent<UIRelicBox>().applyData(
                    GameController.instance.relicsController.ownedRelics[i],
                    icons[id]);
                relicBoxes.Add(box);
                box.SetActive(true);
            }
            else //update data
            {
                int id = GameController.instance.relicsController.ownedRelics[i].id;
                if (id >= icons.Length)
                {
                    id = 0;
                }
                relicBoxes[i].GetComponent<UIRelicBox>().applyData(
                    GameController.instance.relicsController.ownedRelics[i],
                    icons[id]);
            }
        }

        dmgHeroesText.text = LocaleManager.getLiteral("_heroes") + " +" + dmgHeroes.ToString() + "%";
        dmgMercsText.text = LocaleManager.getLiteral("_mercs") + " +" + dmgMercs.ToString() + "%";
    }
}
