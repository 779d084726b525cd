/*
 * Runs the popup that offers a coin or diamond prize for watching a rewarded video. ShowVideo
 * pauses the game, fills in the prize and logs the offer; GiveReward plays the ad when one is
 * available, awards the prize in the ad callback and closes the popup. Stars pulse through a pair
 * of iTween callbacks, and tapping the leprechaun 300 times hides it and sets IsTingle on the next
 * award.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIVideo : MonoBehaviour
{
    public Animator animOptions;

    public Text rewardText;
    public GameObject iconCoin;
    public GameObject iconDiamond;
    
    public Animator animVideoCoins;
    public Animator animVideoDiamonds;
    private Prize reward;

    public RectTransform[] stars;
    public GameObject leprechaun;
    public Transform topPosition;
    private int counter;

    public void scaleStarPos(Transform t)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        // Existing tweens on the star are removed first so a restarted cycle doesn't run alongside
        // an old one.
        Component[] tweens = t.gameObject.GetComponents<iTween>();
        foreach (Component c in tweens)
        {
            Destroy(c);
        }

        // A random direction scaled by the y of topPosition puts the star on a circle of that
        // radius.
        Vector2 starPos = Random.insideUnitCircle.normalized;
        starPos *= topPosition.localPosition.y;
        t.localPosition = starPos;
        t.localScale = Vector3.zero;
        // On completion scaleStarNeg shrinks the star to zero and calls this method again, so each
        // star keeps reappearing at new points until the popup is deactivated.
        iTween.ScaleTo(t.gameObject, iTween.Hash("scale", Vector3.one, "oncompletetarget", this.gameObject, "oncomplete",
            "scaleStarNeg", "time", Random.Range(0.25f, 0.5f), "delay", Random.Range(0f, 0.25f),
            "oncompleteparams", t, "easetype", iTween.EaseType.easeOutQuad));
    }

    void scaleStarNeg(Transform t)
    {
        // The loop ends when either step finds the popup inactive.
        if (!gameObject.activeSelf)
        {
            return;
        }

        iTween.ScaleTo(t.gameObject, iTween.Hash("scale", Vector3.zero, "oncompletetarget", this.gameObject, "oncomplete",
            "scaleStarPos", "time", Random.Range(0.25f, 0.5f), "delay", Random.Range(0f, 0.25f),
            "oncompleteparams", t, "easetype", iTween.EaseType.easeInQuad));
    }

    public void HideVideo()
    {
        Time.timeScale = 1f;
        gameObject.SetActive(false);
        animOptions.Play("idle");
    }

    public void ShowVideo(Prize prize)
    {
        Time.timeScale = 0f;
        reward = prize;
        iconCoin.SetActive(false);
        iconDiamond.SetActive(false);
        // Any other type leaves the text unchanged and shows no icon.
        if (reward.type == Prize.TYPE_COIN)
        {
            rewardText.text = Utils.formatNumber(reward.reward);
            iconCoin.SetActive(true);
        }
        else if (reward.type == Prize.TYPE_DIAMOND)
        {
            rewardText.text = Utils.formatNumber(reward.reward);
            iconDiamond.SetActive(true);
        }

        // Every type other than coins is tracked as "Diamonds".
        string reward_type = reward.type == Prize.TYPE_COIN ? "Coins" : "Diamonds";
        Tracker.trackEvent("Fairies", reward_type + "_" + Utils.formatNumber(reward.reward), "Panel Video");

        gameObject.SetActive(true);
        animOptions.Play("PopupIn");

        // The leprechaun tap count starts from zero on every showing.
        counter = 0;
        leprechaun.SetActive(true);
    }

    void startStarsAnim()
    {
        foreach (Transform t in stars)
        {
            scaleStarPos(t);
        }
    }

    public void onClickLeprechaunt()
    {
        counter++;
        // Only the 300th tap hides the leprechaun.
        if(counter == 300)
        {
            leprechaun.SetActive(false);
        }
    }

    public void GiveReward()
    {
        // With no video available no prize is given, but the popup still closes.
        if (AdVideoManager.isAwardedVideoAvailable("time_prizes"))
        {
            // The callback reads the reward field when it runs, so it awards the prize last passed
            // to ShowVideo.
            AdVideoManager.ShowAwardedVideo("time_prizes",
                delegate (string res, int num)
                {
                    if (reward.type == Prize.TYPE_COIN)
                    {
                        God.coins.awardCash(reward.reward, true);
                        animVideoCoins.Play("VideoCoins");
                    }
                    else if (reward.type == Prize.TYPE_DIAMOND)
                    {
                        God.diamonds.awardCash(reward.reward, true);
                        animVideoDiamonds.Play("VideoDiamonds");

                    }

                    string reward_type = reward.type == Prize.TYPE_COIN ? "Coins" : "Diamonds";
                    Tracker.trackEvent("Fairies", reward_type + "_" + Utils.formatNumber(reward.reward), "Watch Video");

                    if (counter == 300)
                    {
                        GameController.instance.IsTingle = true;
                    }

                    GameController.instance.updateVideoTime();
                }
            );
        }

        // Runs right after requesting the video without waiting for the callback, and resumes
        // time.
        HideVideo();

    }

}
