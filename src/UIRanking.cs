/*
 * Ranking popup showing the player's position, the rivals just above and below, and a league
 * badge. updateRanks fills the rival rows, then calls setMyData and updateData, which read
 * TapRanking.instance.myPosition and GameController values. ShowRanking only shows the popup and
 * does not pause time, but Hideranking still sets timeScale to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRanking : MonoBehaviour {

	public Text myRankName;
	public Text myRankDesc;

	public Text prevRankName;
	public Text prevRankDesc;

	public Text nextRankName;
	public Text nextRankDesc;

	public Text leagueName;
	public Image leagueImage;
	public Sprite[] leagueSprites;

	public GameObject prevRank;
	public GameObject myRank;
	public GameObject nextRank;

	public Animator animOptions;

	public Image iconStore;

	public Sprite iconGoogle;
	public Sprite iconGameC;
    

	public void Hideranking(){
		Time.timeScale = 1;
		gameObject.SetActive(false);
		animOptions.Play("idle");
	}

	public void ShowRanking(){

		iconStore.sprite = iconGoogle;

		gameObject.SetActive(true);
		animOptions.Play("PopupIn");
	}

	/// <summary>
	/// myPosition is 1-based, with a smaller number meaning a better rank. At position 7 the next
	/// rival is labelled "#6" and the previous one "#8".
	/// </summary>
	public void updateRanks(float myPosition, FBprofile prevRival, FBprofile nextRival){
		
		// At position 1 nobody ranks higher, so the next-rank row is hidden and nextRival is not
		// read.
		if(myPosition > 1){
			nextRankName.text = "#" + NumberConvertor.formatNumber(myPosition - 1) + " " + nextRival.name; 
			nextRankDesc.text = NumberConvertor.formatNumber((float)Utils.parseShitData(nextRival.score, "float"));
		}else{
			nextRank.SetActive(false);
		}
		
		// The lower rival's row is hidden when there is no profile or it has no score.
		if(prevRival != null && prevRival.score != null){
			prevRankName.text = "#" + NumberConvertor.formatNumber(myPosition + 1) + " " + prevRival.name;
			prevRankDesc.text = NumberConvertor.formatNumber((float)Utils.parseShitData(prevRival.score, "float"));
		}else{
			prevRank.SetActive(false);
		}

		setMyData();
		updateData();
	}
	
	public void setMyData(){

		string myName = LocaleManager.getLiteral("_me");
		// The localized "_me" label is used unless the player is logged into Facebook and online.
		if(FacebookCore.GetInstance().isLoggedIn() && mobileIntegration.hasInternet()){
			myName = FacebookCore.GetInstance().me.name;
		}

		myRankName.text = "#" + NumberConvertor.formatNumber(TapRanking.instance.myPosition) + " " + myName;
		myRankDesc.text = NumberConvertor.formatNumber(GameController.instance.RankingPoints);
	}

	public void updateData(){

		leagueImage.gameObject.SetActive(false);

		int myPos = TapRanking.instance.myPosition;
		int leagueNum = 4;

		// The thresholds are checked in sequence, and each passing check overwrites leagueNum, so
		// the last one met wins. For example, position 5 with every threshold at least 5 ends at
		// 3.
		if(myPos <= GameController.instance.bronzeRank){
			leagueNum = 0;
		}
		if(myPos <= GameController.instance.silverRank){
			leagueNum = 1;
		}
		if(myPos <= GameController.instance.goldRank){
			leagueNum = 2;
		}
		if(myPos <= GameController.instance.masterRank){
			leagueNum = 3;
		}


		// leagueNum 4 means no threshold matched. Then neither the sprite nor the name is set
		// here, although the image is still activated below.
		if (leagueNum < 4) {
			leagueImage.sprite = leagueSprites [leagueNum];
		}

		if(leagueNum == 0){
			leagueName.text = LocaleManager.getLiteral("_rank_bronze");
		}else if(leagueNum == 1){
			leagueName.text = LocaleManager.getLiteral("_rank_silver");
		}else if(leagueNum == 2){
			leagueName.text = LocaleManager.getLiteral("_rank_gold");
		}else if(leagueNum == 3){
			leagueName.text = LocaleManager.getLiteral("_rank_master");
		}

		leagueImage.gameObject.SetActive(true);
	}
}
