/*
 * Pauses the game while the credits popup is shown. On closing it resumes time only if the options
 * popup is not open and resets the animator to idle.
 */
using UnityEngine;

public class UICredits : MonoBehaviour
{
    public Animator animCredits;

    private void Start()
    {
    }

    public void HideCredits()
    {
        if (!God.instance.ui.uiPopups.uiOptions.gameObject.activeSelf)
        {
            Time.timeScale = 1;
        }
        gameObject.SetActive(false);
        animCredits.Play("idle");
    }

    public void ShowCredits()
    {
        Time.timeScale = 0;
        gameObject.SetActive(true);
        animCredits.Play("PopupIn");
    }
}
