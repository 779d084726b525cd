/*
 * Runs the paused friends popup. ShowFriends picks one of three panels from the login and network
 * state. ShowFriendsPanel syncs the player's score with the social profile, then fills a reusable
 * list of row objects with friends and the player in score order. Rows are kept in one list that
 * grows by instantiating the prefab and is reused on later opens; HideFriends deactivates them and
 * restores time. A four-hour cooldown kept in PlayerPrefs, written by the ask-for-diamonds
 * callback, decides whether that button is clickable.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class UIFriends : MonoBehaviour
{
	public GameObject loginPanel;
	public GameObject friendsPanel;
	public GameObject connectPanel;

	public Animator animFriends;
	public GameObject boxPrefab;

	public Transform container;
	public Button askForDiamondsButton;

	/// <summary>
	/// Row components in display order, created lazily and kept across opens, so each refresh
	/// reuses existing rows before instantiating new ones.
	/// </summary>
	private List<UIBoxFriend> rows;

	void Start()
	{

	}

	public void HideFriends()
	{
		// Undoes the pause set by ShowFriends. Rows are only deactivated here, so rows left over
		// from a longer earlier list stay hidden until they are reused.
		Time.timeScale = 1;
		this.gameObject.SetActive(false);
		animFriends.Play("idle");
		if (rows != null && rows.Count > 0)
		{
			foreach (UIBoxFriend b in rows)
			{
				b.gameObject.SetActive(false);
			}
		}
	}

	public void ShowFriends()
	{
		God.instance.ui.uiGlobal.uiGame.HidePanel();

		// The friends list needs both a session and a network. With a network but no session the
		// login panel shows; with no network the connect panel shows.
		if (FacebookCore.instance.isLoggedIn() && mobileIntegration.hasInternet())
		{
			ShowFriendsPanel();
		}else if (mobileIntegration.hasInternet())
		{
			ShowLoginPanel();
		}else{
			ShowConnectPanel();
		}
		// Pauses gameplay while the popup is up; within this class only HideFriends sets it back
		// to 1.
		Time.timeScale = 0;
		this.gameObject.SetActive(true);
		animFriends.Play("PopupIn");
	}

	public void ShowLoginPanel()
	{
		connectPanel.SetActive (false);
		loginPanel.SetActive (true);
		friendsPanel.SetActive (false);
	}

	public void ShowConnectPanel()
	{
		connectPanel.SetActive (true);
		loginPanel.SetActive (false);
		friendsPanel.SetActive (false);
	}

	public void ShowFriendsPanel ()
	{
		connectPanel.SetActive (false);
		loginPanel.SetActive (false);
		friendsPanel.SetActive (true);

		if (rows == null)
		{
			rows = new List<UIBoxFriend>();
		}
		GameObject newRow;
		UIBoxFriend uiRow;
		bool playerAdded = false;

		int lastRank = 0;

		// Taken again after the sync below when a higher stored social-network score is adopted.
		int myPoints = (int)GameController.instance.RankingPoints;

		// A higher score saved on the social profile replaces the local one and is re-sent to the
		// leaderboard; otherwise the local score is written into the profile's slot 0 as text.
		if (FacebookCore.GetInstance() != null && FacebookCore.GetInstance().me != null)
		{
			  if (FacebookCore.GetInstance().me.scores.ContainsKey (0) && FacebookCore.GetInstance().me.scores [0] != null && float.Parse (FacebookCore.GetInstance().me.scores [0]) > myPoints)
			  {
				  GameController.instance.RankingPoints = float.Parse (FacebookCore.GetInstance().me.scores [0]);
				  myPoints = (int)GameController.instance.RankingPoints;
				  GameServicesBase.sendScore((int)GameController.instance.RankingPoints, "YOUR_LEADERBOARD_ID");
			  }else{
				  FacebookCore.GetInstance().me.scores[0] = myPoints + "";
			  }

		}
		lastRank = 0;
		for (; lastRank < CloudScore.m_FriendScores.Count; lastRank++)
		{
			FBprofile f = CloudScore.m_FriendScores [lastRank];

			// The player is placed before the first friend with a strictly lower score. E.g.
			// friend scores 500, 300, 100 and myPoints 350: row 0 is the 500 friend, row 1 is the
			// player with the 300 friend's rank, and the 300 and 100 friends take rows 2 and 3.
			bool playerIsFirst = !playerAdded && myPoints > Utils.GetFromJson<int>(f.scores[0]);
			if(playerIsFirst)
			{
				if(lastRank < rows.Count)
				{
					uiRow = rows[lastRank];
					newRow = uiRow.gameObject;
				}else{
					newRow = Instantiate(boxPrefab, Vector3.zero, Quaternion.identity) as GameObject;
					uiRow = newRow.GetComponent<UIBoxFriend>();
					newRow.transform.SetParent(container, false);
					rows.Add(uiRow);
				}
				uiRow.Init(FacebookCore.GetInstance().me,f.rank);
				newRow.SetActive(true);
				playerAdded = true;
			}

			// Once the player row is placed, each friend shifts down one row and shows its rank plus
			// one, e.g. friend at index 2 lands in row 3.
			if(lastRank < CloudScore.m_FriendScores.Count)
			{
				int rowIndex = playerAdded ? lastRank+1 : lastRank;

				if(rowIndex < rows.Count)
				{
					uiRow = rows[rowIndex];
					newRow = uiRow.gameObject;
				}else{
					newRow = Instantiate(boxPrefab, Vector3.zero, Quaternion.identity) as GameObject;
					uiRow = newRow.GetComponent<UIBoxFriend>();
					newRow.transform.SetParent(container, false);
					rows.Add(uiRow);
				}
				// Friends placed above the player are passed -1 instead of a rank; friends below
				// get their rank shifted by one.
				uiRow.Init(f, playerAdded ? f.rank + 1 : -1);
				newRow.SetActive(true);
			}
		}

		// Player scored no higher than any friend, so the player row goes last, ranked after them.
		if (!playerAdded)
		{
			if(lastRank < rows.Count)
			{
				uiRow = rows[lastRank];
				newRow = uiRow.gameObject;
			}else{
				newRow = Instantiate(boxPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				uiRow = newRow.GetComponent<UIBoxFriend>();
				newRow.transform.SetParent(container, false);
				rows.Add(uiRow);
			}
			// lastRank equals the friend count here, so e.g. three friends put the player in row 3
			// with rank 4.
			uiRow.Init(FacebookCore.GetInstance().me,lastRank + 1);
			newRow.SetActive(true);
			playerAdded = true;
		}

		string lastAskText = PlayerPrefs.GetString("Facebook-share-last-time-ask", "");

		if(string.IsNullOrEmpty(lastAskText)){
			askForDiamondsButton.interactable = true;
		}else{
			DateTime lastAsk = DateTime.Parse(lastAskText);
			// Whole hours since the last ask, truncated: 3.9 hours counts as 3, so the button
			// stays disabled until four full hours have passed.
			int hoursBet = (int) DateTime.Now.Subtract(lastAsk).TotalHours;
			if(hoursBet < 4){
				askForDiamondsButton.interactable = false;
			}else{
				askForDiamondsButton.interactable = true;
			}
		}
	}

	public void RefreshRequestButtons()
	{
		if (rows != null && rows.Count > 0)
		{
			foreach (UIBoxFriend b in rows)
			{
				b.RefreshFriendRequest ();
			}
		}
	}

	public void ButtonFacebookAskForDiamonds()
	{
		((FacebookCity)FacebookCore.instance).sendFriendAskStar(null, delegate(string data, bool success) {
			// Only a successful, non-cancelled response starts the cooldown. The timestamp is
			// saved with DateTime.Now.ToString and read back with DateTime.Parse in
			// ShowFriendsPanel.
			if(success && !data.Contains("\"cancelled\":true")){
					PlayerPrefs.SetString("Facebook-share-last-time-ask", DateTime.Now.ToString());
					askForDiamondsButton.interactable = false;
				}
		});
	}

	public void ButtonLoginFacebok()
	{
		((FacebookCity)FacebookCore.instance).LoginFB(delegate(bool ok) {
			if(ok)
				ShowFriendsPanel () ;
		});
	}
}
