/*
 * Shows a popup ranking of global scores, choosing a no-connection panel, a login panel or the
 * score list from internet and Facebook login state. ShowFriends picks the panel, shows the popup
 * and pauses the game with timeScale 0. The first opening defers that pause half a second to
 * animOut; later openings pause at once. Scores arrive asynchronously in NewScoresLoaded, which
 * reuses the row objects pooled in rows. HideFriends restores time, hides the popup and
 * deactivates the rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class UIRankingGlobal : MonoBehaviour {
    public Animator animFriends;
    public GameObject boxPrefab;
    public Transform container;
    public Button meButton;
    public Image iconSocialRanking;
    public Sprite gplusIcon;
    public Sprite iosIcon;
    public Text myposText;
    public Sprite[] leagueSprites;
    public Text textSocial;
    public GameObject connectPannel;
    public GameObject loginPanel;
    public GameObject friendsPanel;
    /// <summary>
    /// Pool of row objects, created empty on the first ShowFriends call. HideFriends only
    /// deactivates rows, so NewScoresLoaded can reuse them by index.
    /// </summary>
    List<GameObject> rows;
    bool isFirstTime = true;

    void Start () {	
	}

    public void HideFriends()
    {
        // animOut disables the animator, so it must be re-enabled for Play("idle") to take effect.
        animFriends.enabled = true;
        // A first opening closed before its pause would pause the game behind the hidden popup.
        CancelInvoke("animOut");
        Time.timeScale = 1f;
        base.gameObject.SetActive(false);
        animFriends.Play("idle");

        if (rows != null)
        {
            if (rows.Count > 0)
            {
                foreach (GameObject box in rows)
                {
                    box.SetActive(false);
                }
            }
        }
    }

    public void ShowFriends()
    {
        God.instance.ui.uiGlobal.uiGame.HidePanel();
        iconSocialRanking.sprite = gplusIcon;
        textSocial.text = "G+ " + LocaleManager.getLiteral("_ranking"); 

        if (rows == null)
        {
            rows = new List<GameObject>();
        }

        // Without internet the connect panel shows even when logged in; the login panel shows only
        // when online but logged out.
        if (FacebookCore.instance.isLoggedIn() && mobileIntegration.hasInternet())
        {
            ShowFriendsPanel();
        }
        else
        {
            if (mobileIntegration.hasInternet())
            {
                ShowLoginPanel();
            }
            else
            {
                ShowConnectPanel();
            }
        }
        
        base.gameObject.SetActive(true);
        if (isFirstTime)
        {
            // Invoke runs on scaled time, so the delay elapses only because timeScale is still 1
            // at this point.
            Invoke("animOut", 0.5f);
            isFirstTime = false;
        }
        else
        {
            Time.timeScale = 0f;
        }

        animFriends.Play("PopupIn");
    }

    void animOut()
    {
        Time.timeScale = 0;
        animFriends.Play("PopupIdle");
        // Disabling the animator holds the popup on its idle pose while time is paused.
        animFriends.enabled = false;
    }

    void ShowConnectPanel()
    {
        loginPanel.SetActive(false);
        friendsPanel.SetActive(false);
        connectPannel.SetActive(true);

    }

    void ShowFriendsPanel()
    {
        loginPanel.SetActive(false);
        connectPannel.SetActive(false);
        friendsPanel.SetActive(true);

        // Resets the container's vertical offset to 0 before new rows are filled in.
        Vector3 pos = container.transform.localPosition;
        container.transform.localPosition = new Vector3(pos.x, 0f, pos.z);

        CloudScore.instance.LoadCenterGlobalScores(20, 0, NewScoresLoaded);

    }

    void ShowLoginPanel()
    {
        connectPannel.SetActive(false);
        loginPanel.SetActive(true);
        friendsPanel.SetActive(false);
    }

    public void ButtonLoginFacebok()
    {
        (FacebookCore.instance as FacebookCity).LoginFB((ok) =>
        {
            // On a failed login nothing changes and the login panel stays visible.
            if (ok)
            {
                ShowFriendsPanel();
            }  
        }
        );
    }

    public void NewScoresLoaded(bool ok, Dictionary<string, object> result)
    {
        // On failure the existing rows and percentage are left untouched.
        if (ok)
        {
            ArrayList scores = (ArrayList)result["data"];

            for (int i = 0; i < scores.Count; i++)
            {
                Dictionary<string, object> user = (Dictionary<string, object>)scores[i];

                string name = SocialUtil.DecodeHtmlChars((string)((Dictionary<string, object>)user["user"])["name"]);
                string userId = (string)(((Dictionary<string, object>)user["user"])["id"]);

                // Same value on every pass, and it is only set when at least one score is
                // returned.
                myposText.text = ((string)result["userPercent"])+"%";

                string scoreString =  NumberConvertor.formatNumber(float.Parse((string)user["score"]));
                string rank = (string)user["rank"];
                Sprite sprite = null;

                // Later checks override earlier ones, so with thresholds shrinking toward master
                // the narrowest match wins. For example, with bronze 100, silver 50, gold 10 and
                // master 3, rank 7 ends on leagueSprites[1]. A rank above bronzeRank leaves sprite
                // null.
                int itemRank = int.Parse(rank);

                if (itemRank <= GameController.instance.bronzeRank)
                {
                    sprite = leagueSprites[3];
                }

                if (itemRank <= GameController.instance.silverRank)
                {
                    sprite = leagueSprites[2];
                }

                if (itemRank <= GameController.instance.goldRank)
                {
                    sprite = leagueSprites[1];
                }

                if (itemRank <= GameController.instance.masterRank)
                {
                    sprite = leagueSprites[0];
                }

                GameObject box;
                // Rows past the returned count keep their earlier state until HideFriends
                // deactivates them.
                if (i < rows.Count)
                {
                    box = rows[i];
                }
                else
                {
                    box = (GameObject)Instantiate(boxPrefab, Vector3.zero, Quaternion.identity);
                    rows.Add(box);
                }

                box.GetComponent<UIBoxRanking>().Init(name, scoreString, rank, sprite);
                // Passing false keeps the prefab's local layout values under the container rather
                // than its world position.
                box.transform.SetParent(container, false);
                box.SetActive(true);
            }
        }
    }
}
