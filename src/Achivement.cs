/*
 * Tracks one achievement through up to five tiers, each with a target and a reward, and keeps the
 * tier and a pending-reward flag in PlayerPrefs under keys built from the id. checkValue only
 * flags the reward and raises the alert; the tier advances when getReward claims it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Achivement  {

	public int id;
	public string literal;
	public string literal_desc;
	public int level;

	public List<int> objectives;
	public List<int> rewards;
	public List<string> andKey;
	public List<string> iosKey;
	public bool isRewardAvailable;
	int levelMax = 5;

	public Achivement(int _id, string _literal, string _litDesc,  List<int> _objectives, List<int> _rewards , List<string> _andKeys, List<string> _iosKeys){
		id = _id;
		literal = _literal;
		literal_desc = _litDesc;
		objectives = _objectives;
		rewards = _rewards;
		andKey = _andKeys;
		iosKey = _iosKeys;
		this.isRewardAvailable = (PlayerPrefs.GetInt ("achiReward_" + id, 0) == 1);
		level = PlayerPrefs.GetInt ("achi_" + id, 0);
	}
	
	public bool checkValue(float value){
		if (level >= levelMax)
			return false; // ja està complerta.

		// objectives[level] is the target of the current tier: at level 0 with objectives[0] =
		// 100, a value of 120 flags the reward.
		if (value >= objectives [level]){
			isRewardAvailable = true;
			PlayerPrefs.SetInt ("achiReward_" + id, 1);
			GameController.instance.effectsController.uiAlertAchivement.alertAchivement(level+1,literal,literal_desc,objectives[level]);
			GameController.instance.effectsController.exclamation.SetActive(true);
			return true; // s'ha cambiat el nivell, checkejam avisar
		}
		return false; // no s'ha cambiat el nivell
	}

	public int getReward(){
		levelComplete ();	
		isRewardAvailable = false;
		PlayerPrefs.SetInt ("achiReward_" + id, 0);
		// levelComplete has already raised the level, so level-1 picks the tier just claimed:
		// level 0 becomes 1 and rewards[0] is returned.
		return rewards[level-1];
	}

	public void levelComplete(){
		level ++;
		PlayerPrefs.SetInt ("achi_" + id, level);
	}
	

}
