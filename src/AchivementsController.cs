using UnityEngine;
using System.Collections.Generic;

public class AchivementsController : MonoBehaviour {

	public List<Achivement> achivements;


	public void preloadAchivements(){
		TextAsset csvFile = Resources.Load ("Data/Achivements") as TextAsset;
		
		CsvParser parser = new CsvParser (csvFile.text,true);
		
		achivements = new List<Achivement> ();
		foreach(string[] row in parser.Rows){				
			int ct = 0;
			int id = CsvParser.parse<int> (row [ct]);
			ct++;
			string literal = CsvParser.parse<string> (row [ct]);
			ct++;
			string literal_desc = CsvParser.parse<string> (row [ct]);
			ct++;
			
			List<int> _objs = new List<int>();
			List<int> _rews = new List<int>();
			List<string> _andkeys = new List<string>();
			List<string> _iosKeys = new List<string>();
			int ac = 0;
			for (ac=0; ac<5;ac++){
				_objs.Add( CsvParser.parse<int> (row [ct+ac]));	
			}
			ac=5;
			for (int i=0; i<5;i++){
				_rews.Add( CsvParser.parse<int> (row [ct+ac+i]));	
			}
			ac=10;
			for (int i=0; i<5;i++){
				_andkeys.Add( CsvParser.parse<string> (row [ct+ac+i]));	
			}
			ac=15;
			for (int i=0; i<5;i++){
				_iosKeys.Add( CsvParser.parse<string> (row [ct+ac+i]));	
			}
			Achivement a = new Achivement( id,literal, literal_desc, _objs, _rews, _andkeys, _iosKeys);
			achivements.Add(a);
		}
	}


	void checkIfExclamation(){
		 GameController.instance.effectsController.exclamation.SetActive(true);
		foreach (Achivement a in achivements){
			if (a.isRewardAvailable){
				return;
			}
		}
		GameController.instance.effectsController.exclamation.SetActive(false);
		
}

public string getProgresString(int idAchivement){

	int c = 0;
	string actual = string.Empty;
	string objective = string.Empty;

	foreach(Achivement a in achivements){
		if (a.id == idAchivement){
			switch (c) {
			case 0:
				actual = NumberConvertor.formatNumber(GameController.instance.statsController.tapCount);
				break;
			case 1:
				actual = NumberConvertor.formatNumber(GameController.instance.statsController.highestLevel);
				break;
			case 2:
				actual = NumberConvertor.formatNumber(GameController.instance.statsController.enemiesKilled);
				break;
			case 3:			
				actual = NumberConvertor.formatNumber(GameController.instance.statsController.chestsKilled);
				break;
			case 4:
				actual = NumberConvertor.formatNumber(GameController.instance.statsController.abilitiesUsed);
				break;
			case 5:
				actual = NumberConvertor.formatNumber(GameController.instance.statsController.prestigeCount);
				break;
			case 6:
				actual = NumberConvertor.formatNumber(GameController.instance.statsController.fairiesCollected);
				break;
			case 7:
				actual = NumberConvertor.formatNumber(GameController.instance.statsController.shardsCollected);
				break;
			case 8:
				actual = NumberConvertor.formatNumber(GameController.instance.relicsController.ownedRelics.Count);
				break;
			case 9:
				actual = NumberConvertor.formatNumber(GameController.instance.statsController.heroDps);
				break;
			case 10:
				actual = NumberConvertor.formatNumber(GameController.instance.statsController.criticalHits);
				break;
			case 11:
				actual = NumberConvertor.formatNumber(God.coins.Get());
				break;
			case 12:
				actual = NumberConvertor.formatNumber(GameController.instance.characters[0].level+GameController.instance.characters[1].level+GameController.instance.characters[2].level);
				break;
			}
			if (a.level >= a.objectives.Count)
				return string.Empty;
			objective = NumberConvertor.formatNumber(a.objectives[a.level]);

			return actual+" / "+objective;
		}
		c++;
	}
	return string.Empty;
	
}

public void claimReward(int idAchivement){
	int c = 0;
	foreach(Achivement a in achivements){
		if (a.id == idAchivement && a.isRewardAvailable){			
			float reward = a.getReward();
			God.diamonds.awardCash(reward,true);	
			string achKey = string.Empty;
			#if UNITY_IOS
				achKey = a.iosKey[a.level-1];
			#else
				achKey = a.andKey[a.level-1];
			#endif					
			GameServicesBase.setAchievement(achKey);
			checkIfExclamation();
		switch (c) {
		case 0:
			checkTaps();
			break;
		case 1:
			checkLevels();
			break;
		case 2:
			checkKills();
			break;
		case 3:			
			checkChests();
			break;
		case 4:
			checkAbilities();
			break;
		case 5:
			checkPrestige();
			break;
		case 6:
			checkFairy();
			break;
		case 7:
			checkShards();
			break;
		case 8:
			checkRelics();
			break;
		case 9:
			checkDps();
			break;
		case 10:
			checkCrits();
			break;
		case 11:
			checkCoins();
			break;
		case 12:
			checkHerolevels();
			break;
		}	
			return;
		}
		c++;
	}
}


	public void checkTaps(){
		if (achivements [0].isRewardAvailable)
			return;
		float value = GameController.instance.statsController.tapCount;
		achivements[0].checkValue(value);
	}
	public void checkLevels(){
		if (achivements [1].isRewardAvailable)
			return;
		float value = GameController.instance.statsController.highestLevel;
		achivements[1].checkValue(value);
	}
	public void checkKills(){
		if (achivements [2].isRewardAvailable)
			return;

		float value = GameController.instance.statsController.enemiesKilled;
		achivements[2].checkValue(value);
	}
	public void checkChests(){
		if (achivements [3].isRewardAvailable)
			return;
		float value = GameController.instance.statsController.chestsKilled;
		achivements[3].checkValue(value);
	}
	public void checkAbilities(){
		if (achivements [4].isRewardAvailable)
			return;
		float value = GameController.instance.statsController.abilitiesUsed;
		achivements[4].checkValue(value);
	}
	public void checkPrestige(){
		if (achivements [5].isRewardAvailable)
			return;
		float value = GameController.instance.statsController.prestigeCount;
		achivements[5].checkValue(value);
	}
	public void checkFairy(){
		if (achivements [6].isRewardAvailable)
			return;
		float value = GameController.instance.statsController.fairiesCollected;
		achivements[6].checkValue(value);
	}
	public void checkShards(){
		if (achivements [7].isRewardAvailable)
			return;
		float value = GameController.instance.statsController.shardsCollected;
		achivements[7].checkValue(value);
	}
	public void checkRelics(){
		if (achivements [8].isRewardAvailable)
			return;
		float value = GameController.instance.relicsController.ownedRelics.Count;
		achivements[8].checkValue(value);
	}
	public void checkDps(){
		if (achivements [9].isRewardAvailable)
			return;
		float value = GameController.instance.statsController.heroDps;
		achivements[9].checkValue(value);
	}
	public void checkCrits(){
		if (achivements [10].isRewardAvailable)
			return;
		float value = GameController.instance.statsController.criticalHits;
		achivements[10].checkValue(value);
	}
	public void checkCoins(){
		if (achivements [11].isRewardAvailable)
			return;
		float value = God.coins.Get();
		achivements[11].checkValue(value);
	}
	public void checkHerolevels(){
		if (achivements [12].isRewardAvailable)
			return;
		float value = GameController.instance.characters[0].level+GameController.instance.characters[1].level+GameController.instance.characters[2].level;
		achivements[12].checkValue(value);
	}
}
