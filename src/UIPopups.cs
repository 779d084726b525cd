/*
 * Holds references to every popup controller so callers can query or close them together.
 * isPopupActive checks only the GameObjects listed in the popups array. hideEverything calls each
 * controller's own hide method.
 */
using UnityEngine;

public class UIPopups : MonoBehaviour {

	// lista de popups.
	public UIVideo uiVideos;
	public UIOptions uiOptions;
	public UIFriends uiFriends;
	public UIAchivements uiAchivements;
	public UIStats uiStats;
	public UIMercInfo uiMercInfo;
	public UICredits uiCredits;
	public UIPrestige uiPrestige;
	public UIExit uiExit;
	public UIRankingGlobal uiRanking;
	public UINoCurrency uiNoCurrency;


	public GameObject[] popups;
	
	/// <summary>
	/// The method returns true if any listed popup is active. An empty array gives false.
	/// </summary>
	public bool isPopupActive(){
		bool active = false;
		foreach(GameObject popup in popups){
			if(popup.activeSelf){
				active = true;
			}
		}
		return active;
	}
	
	/// <summary>
	/// Several of these hide methods also set Time.timeScale to 1, so calling this resumes a paused
	/// game.
	/// </summary>
	public void hideEverything(){
		uiOptions.HideOptions();
		uiVideos.HideVideo();
		uiFriends.HideFriends();
		uiAchivements.HideAchis();
		uiStats.HideStats();
		uiMercInfo.closePopup();
		uiCredits.HideCredits();
		uiPrestige.HidePrestige();
		uiExit.HideExit();
		uiRanking.HideFriends();
		uiNoCurrency.HidePopup();
	}


}
