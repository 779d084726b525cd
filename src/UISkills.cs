/*
 * Drives the row of ability buttons: each go method starts one ability through abilitiesControl
 * and then disables every button, and updateData, called repeatedly, sets each button's
 * interactable state, labels and duration fill from the ability data. During tutorial states 0 to
 * 17 only the first button is handled; afterwards every button is, with buttons, fill images,
 * labels and abilities matched by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISkills : MonoBehaviour
{
    public Button[] buttonsSkills;
    public Image[] imageDurations;
    public Text[] titleButtons, infoButtons;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Triggering any ability locks the whole row until updateData finds abilities usable again.
    /// </summary>
    void blockAbilities()
    {
        foreach (Button b in buttonsSkills)
        {
            b.interactable = false;
        }
    }

    public void goOutrun()
    {
        GameController.instance.abilitiesControl.goOuturun();
        blockAbilities();
    }

    public void goBlackHole()
    {
        GameController.instance.abilitiesControl.goBlackHole();
        blockAbilities();
    }

    public void goFlashback()
    {
        GameController.instance.abilitiesControl.goFlashback();
        blockAbilities();
    }

    public void goBighits()
    {
        GameController.instance.abilitiesControl.goBigHits();
        blockAbilities();
    }

    public void goMercs()
    {
        GameController.instance.abilitiesControl.goMercs();
        blockAbilities();
    }

    public void goMetamorph()
    {
        GameController.instance.abilitiesControl.goMetamorph();
        blockAbilities();
    }

    public void updateData()
    {
        // Before state 18 only OUTRUN, on button 0, is updated and the method returns early,
        // leaving the other buttons as they were.
        if (GameController.instance.tutorialController.tutorialState >= 0 &&
            GameController.instance.tutorialController.tutorialState < 18)//antes del Bighits dejamos activo--solo el outrun--
        {
            // Ready means no ability is running and OUTRUN is both available and levelled.
            if (GameController.instance.abilitiesControl.isAbilityActive() == false &&
                GameController.instance.abilitiesControl.abilities[AbilitiesController.OUTRUN].isAvailable &&
                GameController.instance.abilitiesControl.abilities[AbilitiesController.OUTRUN].level > 0)//outrun activable
            {
                buttonsSkills[0].interactable = true;
                titleButtons[0].gameObject.SetActive(false);
                infoButtons[0].gameObject.SetActive(false);
            }
            else if (GameController.instance.abilitiesControl.abilities[AbilitiesController.OUTRUN].level == 0)//outrun no activable aun
            {
                // Not yet levelled: the button is disabled with empty labels and no fill.
                buttonsSkills[0].interactable = false;
                imageDurations[0].fillAmount = 0f;
                titleButtons[0].gameObject.SetActive(true);
                infoButtons[0].gameObject.SetActive(true);
                titleButtons[0].text = string.Empty;
                infoButtons[0].text = string.Empty;
            }
            else if (GameController.instance.abilitiesControl.abilities[AbilitiesController.OUTRUN].isActive &&
                GameController.instance.abilitiesControl.abilities[AbilitiesController.OUTRUN].duration > 0)//outrun any times
            {
                titleButtons[0].text = LocaleTextReplacer.textFormater(LocaleManager.getLiteral("_active"), LocaleTextReplacer.TextFormat.Capitalize);
                // Remaining seconds use the rounded elapsed time while the fill drains from 1 to
                // 0: duration 30 with 12.4 seconds elapsed shows "18" and a fill of about 0.59.
                float elapsedTime = Time.time - GameController.instance.abilitiesControl.abilities[AbilitiesController.OUTRUN].timeStart;
                infoButtons[0].text = (GameController.instance.abilitiesControl.abilities[AbilitiesController.OUTRUN].duration - Mathf.Round(elapsedTime)).ToString();
                imageDurations[0].fillAmount = 1f - (elapsedTime / GameController.instance.abilitiesControl.abilities[AbilitiesController.OUTRUN].duration);
            }
            else//outrun cooldown
            {
                titleButtons[0].gameObject.SetActive(true);
                infoButtons[0].gameObject.SetActive(true);
                titleButtons[0].text = LocaleTextReplacer.textFormater(LocaleManager.getLiteral("_cooldown"), LocaleTextReplacer.TextFormat.Capitalize);
                infoButtons[0].text = Utils.formatLongTime(GameController.instance.abilitiesControl.abilities[AbilitiesController.OUTRUN].remainingCooldown);
                // A cooldown below zero shows "0" here, unlike "00:00" after the tutorial.
                if (GameController.instance.abilitiesControl.abilities[AbilitiesController.OUTRUN].remainingCooldown < 0)
                {
                    infoButtons[0].text = "0";
                }
            }

            return;
        }


        // imageDurations, titleButtons, infoButtons and abilities need at least as many entries as
        // buttonsSkills.
        for (int i = 0; i < buttonsSkills.Length; i++)
        {
            imageDurations[i].fillAmount = 0f;//si esta activa y ya se ha acabado la duracion mostramos fin de cooldown por lo menos


            // Only one ability may run at a time: while any is active every button is disabled,
            // even available ones.
            if (GameController.instance.abilitiesControl.abilities[i].isAvailable &&
                !GameController.instance.abilitiesControl.isAbilityActive())
            {
                buttonsSkills[i].interactable = true;
                titleButtons[i].gameObject.SetActive(false);
                infoButtons[i].gameObject.SetActive(false);
            }
            else
            {
                buttonsSkills[i].interactable = false;
                titleButtons[i].gameObject.SetActive(true);
                infoButtons[i].gameObject.SetActive(true);

                // An ability whose unlock level is above Nivell keeps its button disabled with
                // both labels hidden.
                if (GameController.instance.abilitiesControl.abilities[i].unlocksAtLevel >
                    GameController.instance.Nivell)
                {
                    titleButtons[i].gameObject.SetActive(false);
                    infoButtons[i].gameObject.SetActive(false);
                }
                else if (GameController.instance.abilitiesControl.abilities[i].level == 0)
                {
                    titleButtons[i].text = string.Empty;
                    infoButtons[i].text = string.Empty;
                }
                else if (GameController.instance.abilitiesControl.abilities[i].isActive &&
                        GameController.instance.abilitiesControl.abilities[i].duration > 0)
                {
                    titleButtons[i].text = LocaleTextReplacer.textFormater(LocaleManager.getLiteral("_active"), LocaleTextReplacer.TextFormat.Capitalize);
                    // Time.time is scaled game time, so elapsedTime stops growing while
                    // Time.timeScale is 0.
                    float elapsedTime = Time.time - GameController.instance.abilitiesControl.abilities[i].timeStart;

                    if (GameController.instance.abilitiesControl.abilities[i] is AbsorbAbility)//si la habilidad es BIGHITS no mostramos el tiempo de duracion
                    {
                        infoButtons[i].text = string.Empty;
                    }
                    else
                    {
                        // Duration minus the rounded elapsed seconds, rounded again for display.
                        infoButtons[i].text = Mathf.Round(GameController.instance.abilitiesControl.abilities[i].duration - Mathf.Round(elapsedTime)).ToString();
                    }

                    imageDurations[i].fillAmount = 1f - (elapsedTime / GameController.instance.abilitiesControl.abilities[i].duration);
                }
                else
                {
                    titleButtons[i].text = LocaleTextReplacer.textFormater(LocaleManager.getLiteral("_cooldown"), LocaleTextReplacer.TextFormat.Capitalize);
                    infoButtons[i].text = Utils.formatLongTime(GameController.instance.abilitiesControl.abilities[i].remainingCooldown);
                    // A negative remaining cooldown is shown as "00:00".
                    if (GameController.instance.abilitiesControl.abilities[i].remainingCooldown < 0)
                    {
                        infoButtons[i].text = "00:00";
                    }
                }
            }
        }

    }
}
