/*
 * Exit confirmation popup that shows and hides through its animator and resumes time on hide.
 * leaveGame reports the session length in whole seconds before quitting.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIExit : MonoBehaviour
{
    public Text title;
    public Text description;

    public Animator animOptions;

    public void HideExit()
    {
        Time.timeScale = 1;
        gameObject.SetActive(false);
        animOptions.Play("idle");
    }

    public void ShowExit()
    {
        gameObject.SetActive(true);
        animOptions.Play("PopupIn");
    }

    public void leaveGame()
    {
        // realtimeSinceStartup ignores timeScale, so time spent paused is counted too.
        Tracker.trackEvent("Exit", "Leave Application", "Session Time", (long)Mathf.Round(Time.realtimeSinceStartup));
        Application.Quit();
    }

}
