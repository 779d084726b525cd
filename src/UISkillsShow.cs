/*
 * Sets the alpha of the ability icons so unlocked abilities are fully visible, the first locked
 * one is partly faded in, and the rest stay hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISkillsShow : MonoBehaviour
{
    public Image[] iconAbilities;
    public Image[] innerIconAbilities;
    public Text[] textAbilities;
    public Text[] innerTextAbilities;

    public void updateSkillsOpacity()
    {
        // Every icon starts fully transparent; the second loop only overwrites the ones it
        // reaches.
        for (int i = 0; i < iconAbilities.Length; i++)
        {
            iconAbilities[i].color = new Color32(0, 0, 0, 0);
            innerIconAbilities[i].color = new Color32(0, 0, 0, 0);
        }
        for (int i = 0; i < iconAbilities.Length; i++)
        {
            Color32 iconColor = new Color32(255, 255, 255, 255);
            Ability ability = GameController.instance.abilitiesControl.abilities[i];

            if (ability.unlocksAtLevel <= GameController.instance.Nivell)
            {
                if (iconAbilities[i].gameObject.activeSelf)
                {
                    iconAbilities[i].color = iconColor;
                }
                if (innerIconAbilities[i].gameObject.activeSelf)
                {
                    innerIconAbilities[i].color = iconColor;
                }
            }
            else
            {
                // Alpha is half the progress towards the unlock level: Nivell 10 of 40 gives 10 /
                // 40 / 2 = 0.125, byte 31.
                float alp = (float)GameController.instance.Nivell / ability.unlocksAtLevel / 2f;
                byte bAlp = (byte)(alp * 255f);
                iconColor = new Color32(255, 255, 255, bAlp);

                if (iconAbilities[i].gameObject.activeSelf)
                {
                    iconAbilities[i].color = iconColor;
                }
                if (innerIconAbilities[i].gameObject.activeSelf)
                {
                    innerIconAbilities[i].color = iconColor;
                }
                // Stopping at the first locked ability leaves every later icon transparent.
                return;
            }
        }
    }
}
