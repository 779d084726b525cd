/*
 * Drives the heroes-and-abilities panel. It reads hero, ability, coin, stage and tutorial state
 * from the GameController singleton and writes it into parallel arrays of UI cards, where slot a
 * matches characters[a] or abilities[a]. updateData is the single refresh path, and OnEnable,
 * levelUp and levelUpAbility all end by calling it, so labels follow every purchase. During the
 * tutorial (state below 20) it hides everything and reveals only the first hero card, the first
 * ability card or the prestige box, as the step allows. Afterwards it shows every unlocked card,
 * colours buy buttons by affordability and announces the next unlock stage, while onScroll and
 * backToIdleFletxa animate the scroll arrows on a 2-second debounce.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHeroes : MonoBehaviour
{
    [Header("General")]

    public Text damageText;
    public Text currencyText;

    [Header("Heroes")]

    public GameObject[] heroGameobjects;
    public Text[] heroNames;
    public Text[] heroLevels;
    public Text[] heroDamage;
    public Image[] heroPortraits;
    public Text[] nextLevelCosts;
    public Text[] nextLevelDmg;
    public Button[] heroButtons;

    [Header("Abilities")]

    public GameObject[] abilityGameobjects;
    public Button[] abilityButtons;
    public Text[] abilityNextCost;
    public Text[] abilityNextDmg;
    public Text[] abilityNames;
    public Text[] abilityLevels;
    public Text[] abilityCurrent;

    [Header("Other")]

    public GameObject emptyBox;
    public GameObject prestigeBox;
    public Text prestigeShards;
    public GameObject prestigeCover;
    public Text prestigeCoverText;
    public Text emptyBoxTitle;

    /// <summary>
    /// Scroll hint arrows; onScroll and backToIdleFletxa show, hide and animate them based on
    /// scrollFletxes' vertical position.
    /// </summary>
    public Animator fletxaTop;
    public Animator fletxaBoT;
    public ScrollRect scrollFletxes;

    /// <summary>
    /// Refreshes the panel each time it is shown and clears the new-hero indicator.
    /// </summary>
    void OnEnable()
    {
        updateData();
        GameController.instance.effectsController.hideNewHeroIcon();
    }

    /// <summary>
    /// Finds the lowest unlock stage above the current stage among heroes and abilities, and
    /// reports through isHero which kind owns it.
    /// </summary>
    private int getNextLevelUpgrade(ref bool isHero)
    {
        // 1000 is the sentinel for no pending unlock; callers compare against it, so an unlock
        // stage of 1000 or more is never reported.
        int levelUnlock = 1000;

        foreach (PlayerController player in GameController.instance.characters)
        {
            if (player.unlocksAtLevel > GameController.instance.Nivell)
            {
                if (player.unlocksAtLevel < levelUnlock)
                {
                    levelUnlock = player.unlocksAtLevel;
                    isHero = true;
                }
            }
        }

        // Abilities are scanned after heroes with a strict <, so on a tie the hero keeps the
        // result and isHero stays true. Example: at stage 12 with a hero at 15 and abilities at 15
        // and 20, the result is 15 with isHero true; an ability at 14 would give 14 with isHero
        // false.
        foreach (Ability ability in GameController.instance.abilitiesControl.abilities)
        {
            if (ability.unlocksAtLevel > GameController.instance.Nivell)
            {
                if (ability.unlocksAtLevel < levelUnlock)
                {
                    levelUnlock = ability.unlocksAtLevel;
                    isHero = false;
                }
            }
        }

        return levelUnlock;
    }

    /// <summary>
    /// Resets the panel to blank; the tutorial path of updateData calls this first and then
    /// re-enables only the cards the current step allows.
    /// </summary>
    public void hideEverything()
    {
        prestigeBox.SetActive(false);
        prestigeCover.SetActive(false);

        emptyBox.SetActive(false);

        for (int a = 0; a < heroGameobjects.Length; a++)
        {
            heroGameobjects[a].SetActive(false);
        }

        for (int a = 0; a < abilityGameobjects.Length; a++)
        {
            abilityGameobjects[a].SetActive(false);
        }
    }

    public void onScroll()
    {
        // Below stage 10 both arrows stay hidden and no timer is scheduled.
        if (GameController.instance.Nivell < 10)
        {
            fletxaBoT.gameObject.SetActive(false);
            fletxaTop.gameObject.SetActive(false);
            return;
        }

        // Cancelling and then re-invoking restarts a 2-second timer on every scroll event, so
        // backToIdleFletxa runs only after scrolling has paused for 2 seconds. Invoke finds the
        // method by its string name, so the string must match the method name exactly.
        CancelInvoke("backToIdleFletxa");
        Invoke("backToIdleFletxa", 2);

        if (fletxaTop.gameObject.activeSelf)
        {
            // Restarts minifletxa only when another state is playing, so repeated scroll events do
            // not keep rewinding it to frame 0.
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

    /// <summary>
    /// Re-enables both arrows, then hides the one pointing toward the edge the list has already
    /// reached.
    /// </summary>
    private void backToIdleFletxa()
    {
        fletxaBoT.gameObject.SetActive(true);
        fletxaTop.gameObject.SetActive(true);

        // verticalNormalizedPosition runs from 0 at the bottom to 1 at the top. Example: 0.05
        // hides the bottom arrow, 0.95 hides the top one, and 0.5 keeps both. The else means at
        // most one arrow is hidden.
        if (scrollFletxes.verticalNormalizedPosition <= 0.1f)
        {
            fletxaBoT.gameObject.SetActive(false);
        }
        else if (scrollFletxes.verticalNormalizedPosition >= 0.9f)
        {
            fletxaTop.gameObject.SetActive(false);
        }

        // Plays appear from its start on whichever arrows survived the edge check.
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
        // Skips all work while the panel is inactive; levelUp and levelUpAbility can still call
        // this, and OnEnable refreshes the panel later.
        if (!gameObject.activeSelf)
            return;

        // Tutorial path: everything is hidden, then shown piece by piece according to the step
        // number.
        if (GameController.instance.tutorialController.tutorialState < 20)
        {
            hideEverything();

            // From step 3 the first hero card is filled and shown. Its cost and damage labels use
            // level + 1, the level the next purchase would reach.
            if (GameController.instance.tutorialController.tutorialState >= 3)
            {
                heroNames[0].text = GameController.instance.characters[0].nameCharacter;
                heroDamage[0].text = LocaleTextReplacer.textFormater(LocaleManager.getLiteral("hero_damage"), LocaleTextReplacer.TextFormat.Capitalize) + " " + NumberConvertor.formatNumber((float)GameController.instance.characters[0].damage);
                heroLevels[0].text = LocaleManager.getLiteral("_lvl") + GameController.instance.characters[0].level;
                heroPortraits[0].sprite = GameController.instance.characters[0].portrait;
                nextLevelCosts[0].text = NumberConvertor.formatNumber((float)GameController.instance.playerProgression.getNextLevelHeroCost(GameController.instance.characters[0].level + 1));
                nextLevelDmg[0].text = LocaleManager.getLiteral("_dmg") + " +" + NumberConvertor.formatNumber((float)GameController.instance.playerProgression.getNextLevelHeroInfo(GameController.instance.characters[0].level + 1));
                heroGameobjects[0].SetActive(true);
            }

            // At steps 5, 18 and 19 the hero card filled above is hidden again, so these checks
            // must come after the step-3 block.
            if (GameController.instance.tutorialController.tutorialState == 5 || GameController.instance.tutorialController.tutorialState == 18 || GameController.instance.tutorialController.tutorialState == 19)
            {
                heroGameobjects[0].SetActive(false);
            }

            // From step 5 the first ability card is shown, with its button forced interactable.
            if (GameController.instance.tutorialController.tutorialState >= 5)
            {
                abilityNames[0].text = GameController.instance.abilitiesControl.abilities[0].name;
                abilityLevels[0].text = LocaleManager.getLiteral("_lvl") + GameController.instance.abilitiesControl.abilities[0].level;
                abilityButtons[0].interactable = true;
                abilityNextCost[0].text = string.Empty;
                abilityNextDmg[0].text = GameController.instance.abilitiesControl.abilities[0].getNextDamage();
                abilityNextCost[0].text = NumberConvertor.formatNumber((float)GameController.instance.abilitiesControl.getAbilityCost(0));
                abilityCurrent[0].text = GameController.instance.abilitiesControl.abilities[0].getCurrentDamage();
                abilityGameobjects[0].SetActive(true);
            }

            // On the two prestige steps the ability card is hidden, and the prestige box shows a
            // fixed +10 instead of the prestigeController value used later.
            if (GameController.instance.tutorialController.tutorialState == TutoState.TUTO_GO_PRESTIGE || GameController.instance.tutorialController.tutorialState == TutoState.TUTO_DO_PRESTIGE)
            {
                abilityGameobjects[0].SetActive(false);
                prestigeShards.text = "+10";
                prestigeBox.SetActive(true);
            }

            // Sums the damage of the first heroDamage.Length characters, so characters must have
            // at least that many entries.
            double totalDmg = 0;
            for (int a = 0; a < heroDamage.Length; a++)
            {
                totalDmg += GameController.instance.characters[a].damage;
            }
            damageText.text = LocaleManager.getLiteral("_total_damage") + " " + NumberConvertor.formatNumber((float)totalDmg);
            currencyText.text = NumberConvertor.formatNumber(God.coins.Get());
        }
        else
        {
            // The prestige box appears only when the stage has reached levelForPrestige and at
            // least one shard would be earned.
            if (GameController.instance.Nivell < GameController.instance.levelForPrestige)
            {
                prestigeBox.SetActive(false);
            }
            else
            {
                if (GameController.instance.prestigeController.getPrestigeShards() > 0)
                {
                    prestigeBox.SetActive(true);
                }
                else
                {
                    prestigeBox.SetActive(false);
                }
            }

            // The cover blocks prestige until every hero is at or above heroLevelForPrestige. A
            // single hero below that level shows the cover, with its localized message taking the
            // required level as n.
            bool todosAlNivell = true;
            foreach (PlayerController player in GameController.instance.characters)
            {
                if (player.level < GameController.instance.heroLevelForPrestige)
                {
                    todosAlNivell = false;
                }
            }
            if (todosAlNivell)
            {
                prestigeCover.SetActive(false);
            }
            else
            {
                prestigeCoverText.text = LocaleManager.getLiteral("_every_hero_level", "n", GameController.instance.heroLevelForPrestige.ToString());
                prestigeCover.SetActive(true);
            }
            // The shard count is written even while the box is hidden, so it is current whenever
            // the box appears.
            prestigeShards.text = "+" + GameController.instance.prestigeController.getPrestigeShards();

            // A hero card is visible once its unlock stage is at or below the current stage;
            // locked cards are hidden and their labels left untouched.
            for (int a = 0; a < heroGameobjects.Length; a++)
            {
                if (GameController.instance.characters[a].unlocksAtLevel <= GameController.instance.Nivell)
                {
                    heroGameobjects[a].SetActive(true);
                    heroNames[a].text = GameController.instance.characters[a].nameCharacter;
                    heroDamage[a].text = LocaleTextReplacer.textFormater(LocaleManager.getLiteral("hero_damage"), LocaleTextReplacer.TextFormat.Capitalize) + " " + NumberConvertor.formatNumber((float)GameController.instance.characters[a].damage);
                    heroLevels[a].text = LocaleManager.getLiteral("_lvl") + GameController.instance.characters[a].level;
                    heroPortraits[a].sprite = GameController.instance.characters[a].portrait;
                    nextLevelCosts[a].text = NumberConvertor.formatNumber((float)GameController.instance.playerProgression.getNextLevelHeroCost(GameController.instance.characters[a].level + 1));
                    nextLevelDmg[a].text = LocaleManager.getLiteral("_dmg") + " +" + NumberConvertor.formatNumber((float)GameController.instance.playerProgression.getNextLevelHeroInfo(GameController.instance.characters[a].level + 1));
                    // The button label turns white when coins cover the cost of level + 1 and dark
                    // red otherwise; the GetComponentInChildren check skips buttons without a Text
                    // child.
                    if (God.coins.Get() >= GameController.instance.playerProgression.getNextLevelHeroCost(GameController.instance.characters[a].level + 1))
                    {
                        if (heroButtons[a].GetComponentInChildren<Text>())
                        {
                            heroButtons[a].GetComponentInChildren<Text>().color = new Color32(255, 255, 255, 255);
                        }
                    }
                    else
                    {
                        if (heroButtons[a].GetComponentInChildren<Text>())
                        {
                            heroButtons[a].GetComponentInChildren<Text>().color = new Color32(100, 0, 0, 255);
                        }
                    }
                }
                else
                {
                    heroGameobjects[a].SetActive(false);
                }

            }

            // Abilities follow the same pattern, with slot a indexing abilitiesControl.abilities.
            for (int a = 0; a < abilityGameobjects.Length; a++)
            {
                if (GameController.instance.abilitiesControl.abilities[a].unlocksAtLevel <= GameController.instance.Nivell)
                {
                    abilityGameobjects[a].SetActive(true);
                    abilityNames[a].text = GameController.instance.abilitiesControl.abilities[a].name;
                    abilityLevels[a].text = LocaleManager.getLiteral("_lvl") + GameController.instance.abilitiesControl.abilities[a].level;
                    // From level 10 upward the buy button is hidden, leaving the card visible but
                    // without a purchase option.
                    abilityButtons[a].gameObject.SetActive(GameController.instance.abilitiesControl.abilities[a].level < 10);
                    abilityNextCost[a].text = string.Empty;
                    abilityNextDmg[a].text = GameController.instance.abilitiesControl.abilities[a].getNextDamage();
                    abilityNextCost[a].text = NumberConvertor.formatNumber((float)GameController.instance.abilitiesControl.getAbilityCost(a));
                    abilityCurrent[a].text = GameController.instance.abilitiesControl.abilities[a].getCurrentDamage();
                    // Affordability uses getAbilityCost(a), the same value shown in
                    // abilityNextCost.
                    if (God.coins.Get() >= GameController.instance.abilitiesControl.getAbilityCost(a))
                    {
                        if (abilityButtons[a].GetComponentInChildren<Text>())
                        {
                            abilityButtons[a].GetComponentInChildren<Text>().color = new Color32(255, 255, 255, 255);
                        }
                    }
                    else
                    {
                        if (abilityButtons[a].GetComponentInChildren<Text>())
                        {
                            abilityButtons[a].GetComponentInChildren<Text>().color = new Color32(100, 0, 0, 255);
                        }
                    }
                }
                else
                {
                    abilityGameobjects[a].SetActive(false);
                }
            }

            double totalDmg = 0;
            for (int a = 0; a < heroDamage.Length; a++)
            {
                totalDmg += GameController.instance.characters[a].damage;
            }
            damageText.text = LocaleManager.getLiteral("_total_damage") + " " + NumberConvertor.formatNumber((float)totalDmg);
            currencyText.text = NumberConvertor.formatNumber(God.coins.Get());

            // getNextLevelUpgrade fills isHero; a result of 1000 means nothing is left to unlock,
            // and the box is hidden.
            bool isHero = false;
            if (getNextLevelUpgrade(ref isHero) != 1000)
            {
                emptyBox.SetActive(true);
                // The localization key is built by concatenation: _next plus _hero gives
                // _next_hero. The title is that literal, then the stage literal, then the unlock
                // stage, which the second call recomputes from the same state.
                string isHeroText = isHero ? "_hero" : "_ability";
                emptyBoxTitle.text = LocaleManager.getLiteral("_next" + isHeroText) + ": " + LocaleManager.getLiteral("_stage") + " " + getNextLevelUpgrade(ref isHero);
            }
            else
            {
                emptyBox.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Advances the tutorial at step 5 before leveling, then refreshes so the panel reflects both
    /// the new step and the new ability level.
    /// </summary>
    public void levelUpAbility(int abPos)
    {
        if (GameController.instance.tutorialController.tutorialState == 5)
        {
            GameController.instance.tutorialController.increaseState();
            GameController.instance.tutorialController.playState();
        }
        GameController.instance.abilitiesControl.levelUpAbility(abPos);

        updateData();
    }

    /// <summary>
    /// Unlike levelUpAbility, this levels the hero first and only then applies the step-3 tutorial
    /// advance; updateData then redraws with the new state.
    /// </summary>
    public void levelUp(int heroPos)
    {
        GameController.instance.characters[heroPos].levelUp();

        if (GameController.instance.tutorialController.tutorialState == 3)
        {
            GameController.instance.tutorialController.increaseState();
            GameController.instance.tutorialController.playState();
        }

        updateData();
    }
}
