/*
 * Launches a fairy carrying a prize on a timer. Prize keeps one reward definition, and
 * CalculateReward recomputes its reward at each launch from progression, the static rejectedPrices
 * count and the fairy rush flag. Start builds four prizes. Update fires launchFairy once 120 s
 * have passed since timeCount and the tutorial state is at least 18. A launch resets the timer;
 * with no rewarded video available the next check comes 10 s later.
 */
using UnityEngine;
using System.Collections.Generic;

public class Prize
{
	public const int TYPE_COIN = 1;
	public const int TYPE_DIAMOND = 2;

	public int id;
	public string name;
	public string desc;
	public int type;
	public int rewardBase;
	public float reward;
	
	public Prize(int _id, string _name, string _desc, int _type, int _rewardBase)
	{
		id = _id;
		name = _name;
		desc = _desc;
		type = _type;
		rewardBase = _rewardBase;
	}

	public void CalculateReward()
	{
		if( type == TYPE_COIN )
		{
			reward = 1536 * GameController.instance.playerProgression.getXpToGive(true);
		}
		else
		{
			reward = rewardBase;
		}

		// Five or more rejects multiply the reward by floor(rejects / 4). For example, 9 rejects
		// give a factor of 2, while 5 to 7 give 1.
		if( FairyController.rejectedPrices > 4 )
		{
			reward *= (int)Mathf.Floor(FairyController.rejectedPrices / (float)FairyController.RejectsToUpgradePrize);
		}

		if(GameController.instance.isFairyRush)
		{
            reward *= 2;
		}
	}
}

public class FairyController : MonoBehaviour 
{
	public const int secondsPerPrice = 60*2; // Every 2 minutes a fairy may be generated
	public const int RejectsToUpgradePrize = 4; // Each 4 rejects upgrades the prize reward
	public static int rejectedPrices = 0;

	public GameObject fairyPrefab;

	public List<Prize> prizes;

	private float timeCount;

	void Start()
	{
		prizes = new List<Prize>();

		prizes.Add(new Prize(1, "time_prizes_title_coins", "time_prizes_text_1", Prize.TYPE_COIN, 1));
		prizes.Add(new Prize(2, "time_prizes_title_diamonds", "time_prizes_text_2", Prize.TYPE_DIAMOND, 20));
		prizes.Add(new Prize(3, "time_prizes_title_coins", "time_prizes_text_3", Prize.TYPE_COIN, 2));
		prizes.Add(new Prize(4, "time_prizes_title_diamonds", "time_prizes_text_4", Prize.TYPE_DIAMOND, 50));
	}
	
	void Update()
	{
        if (timeCount + secondsPerPrice < Time.timeSinceLevelLoad && GameController.instance.tutorialController.tutorialState >= 18)
		{
            launchFairy();
		}
	}

    public void launchFairy()
    {
        if (AdVideoManager.isAwardedVideoAvailable("time_prizes"))
        {
            int pos = UnityEngine.Random.Range(0, prizes.Count);
            Prize prize = prizes[pos];

            prize.CalculateReward();

            var obj = GameObject.Instantiate(fairyPrefab);
            var script = obj.GetComponent<Fairy>();
            script.Init(prize);
            script.transform.SetParent(transform, false);
            GameController.instance.IsTingle = false;
            timeCount = Time.timeSinceLevelLoad;
        }
        else
        {
            // Pushes the next attempt 10 seconds later instead of resetting the timer.
            timeCount += 10;
        }
    }

    /// <summary>
    /// prizeType is an index into prizes (0 to 3), not a TYPE_ constant; this launch skips the
    /// video check and leaves IsTingle unchanged.
    /// </summary>
    public void launchFairy(int prizeType)
    {
        Prize prize = prizes[prizeType];

        prize.CalculateReward();

        var obj = GameObject.Instantiate(fairyPrefab);
        var script = obj.GetComponent<Fairy>();
        script.Init(prize);
        script.transform.SetParent(transform, false);
        timeCount = Time.timeSinceLevelLoad;
    }
}
