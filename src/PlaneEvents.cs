/*
 * Handles a tap on the play area: triggers a player attack, counts the tap in stats, then checks
 * tap achievements.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlaneEvents : MonoBehaviour
{
    public PlaneEvents()
    {
    }

    public void ClickPlane(BaseEventData eventData)
    {
        GameController.instance.playerAttack();
        GameController.instance.statsController.tapCount++;
        GameController.instance.achivementController.checkTaps();
    }
}
