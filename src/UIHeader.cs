/*
 * Drives the in-game header: biome and level labels with their sprites, hero icons, the boss and
 * coin buttons, and the coin and diamond counts. updateData refreshes buttons and counters from
 * the game controller and runs after each action here. nextLevel advances the map display, and
 * setNewLevel rotates the biome label lists on wave 0. Collecting coins also launches a tweened
 * burst of coin images that fly to the header counter and hide themselves on arrival.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIHeader : MonoBehaviour
{
	[Header("Biome")]
	public Text titleBiome;
	public Text numberBiome;
	public Animator animBoxHeroes;
	[Header("Mapa")]
	public GameObject[] waveBalls;

	public GameObject biomeBall;
	public GameObject littleBallPrefab;
	public Transform parentBalls;

	public GameObject social;

	public Image imageSocial;
	public Image imageBiome;
	public Sprite[] spritesBiomes;

	public GameObject spriteAxe;
	public GameObject spriteNinja;

	[Header("Level")]
	public Text titleWave;
	public Text numberWave;

	[Header("Coins")]
	public Text numberCoins;
	public Text numberDiamonds;

	[Header("Other")]
	public Button bossButton;
	public Image bossButtonImage;

	public Button coinsButton;
	public Transform[] coins;
	public Transform coinHeader;

	private int waveCounted;

	public GameObject[] biomeballs;
	public GameObject[] levelBalls;
	public GameObject[] socialBalls;

	public List<Text> numberBiomes;
	public List<Image> spriteBiomes;

	private string rankingGoogleID = "YOUR_LEADERBOARD_ID";
	private string rankingIosID = "YOUR_IOS_LEADERBOARD_ID";

	void Start()
	{
		nextLevel();
		updateData();
	}

	public void swapBossesMode()
	{
		GameController.instance.worldGenerator.changeBossesMode();
		GameController.instance.effectsController.bossBackEffect();
		updateData();
	}

	public void collectCoins()
	{
		GameController.instance.awardCoinsToCollect();
		StartExplosion();
		updateData();
	}

	void StartExplosion()
	{
		// The burst is shown only from tutorial state 18 on; the coins are awarded before this
		// check either way.
		if (GameController.instance.tutorialController.tutorialState < 18)
			return;

		foreach (Transform moneda in coins)
		{
			moneda.gameObject.SetActive(true);
			moneda.transform.localScale = Vector3.one * 0.5f;

			// Each coin flies first to a point at half the distance along a direction turned up to
			// 40 degrees. It then goes out 100 to 300 units along a random direction, and finally
			// to the header counter.
			Vector2 unitCircle = Random.insideUnitCircle.normalized;
			Vector2 basePoint = new Vector2(moneda.position.x, moneda.position.y);
			float distance = Random.Range(100f, 300f);
			Vector2 initialPoint = basePoint + unitCircle * distance;

			Vector2 rnd = Quaternion.Euler(0, 0, Random.Range(-40, 40)) * unitCircle;
			Vector2 straightPoint = basePoint + rnd.normalized * distance / 2f;

			Vector3[] path = new Vector3[] {
				new Vector3(straightPoint.x, straightPoint.y, 0),
				new Vector3(initialPoint.x, initialPoint.y, 0),
				coinHeader.transform.position
			};

			iTween.ScaleTo(moneda.gameObject, iTween.Hash("scale", Vector3.one, "time", .3f, "easetype", iTween.EaseType.linear));
			// iTween calls OnCompleteMoneda by name with the coin as its argument, so renaming
			// that method stops coins from hiding.
			iTween.MoveTo(moneda.gameObject, iTween.Hash("path", path, "speed", Random.Range(900,1000), "oncompletetarget", this.gameObject, "oncomplete", "OnCompleteMoneda", "delay", Random.Range(0f,.2f),
						"oncompleteparams", moneda.gameObject, "easetype", iTween.EaseType.easeOutQuad));
		}
	}

	void OnCompleteMoneda(GameObject moneda)
	{
		moneda.SetActive(false);
	}

	public void rankingGoogle()
	{
		// When not signed in, a press only starts sign-in; the leaderboard opens on a later press.
		if (GameServicesBase.isLoggedGames())
		{
			GameServicesBase.showLeaderBoard(rankingGoogleID);
		}else{
			GameServicesBase.signInGames();
		}
	}

	public void achivementsGoogle()
	{
		if (GameServicesBase.isLoggedGames())
		{
			GameServicesBase.showAchievements();
		}else{
			GameServicesBase.signInGames();
		}
	}

	public void setNewLevel()
	{
		int wave = GameController.instance.Wave;
		if (wave == 0){
			// On wave 0 both lists rotate left by one, e.g. labels A, B, C become B, C, A, so the
			// next biome's slot moves to index 0.
			numberBiomes.Add(numberBiomes[0]);
			numberBiomes.RemoveAt(0);

			spriteBiomes.Add(spriteBiomes[0]);
			spriteBiomes.RemoveAt(0);
		}
	}

	public void nextLevel()
	{
		// Restarts the jump animation from its first frame even if it is already playing.
		animBoxHeroes.Play("JumpNextLevel", 0, 0);

		Transform siguiente = parentBalls.GetChild(0);
		// Detaching and reattaching moves the first ball to the end of parentBalls' children,
		// which cycles the map balls by one.
		siguiente.SetParent(null);
		siguiente.SetParent(parentBalls);

		if (GameController.instance.characters[1].level > 0)
		{
			spriteAxe.SetActive(true);
		}else{
			spriteAxe.SetActive(false);
		}

		if (GameController.instance.characters[2].level > 0)
		{
			spriteNinja.SetActive(true);
		}else{
			spriteNinja.SetActive(false);
		}

		

		int actualBiome = GameController.instance.worldGenerator.biomeActual;

		numberBiomes[0].text = GameController.instance.Nivell.ToString();
		// Biome indices past the sprite array wrap around. With four sprites and biomeActual 3,
		// the three slots use sprites 3, 0 and 1; with biomeActual 4 they use 0, 1 and 2.
		if (actualBiome == spritesBiomes.Length)
			actualBiome = 0;

		imageBiome.sprite = spritesBiomes[actualBiome];


		int nextBiome = GameController.instance.worldGenerator.biomeActual +1;
		numberBiomes[1].text = (GameController.instance.Nivell +1).ToString();

		int lastBiome = GameController.instance.worldGenerator.biomeActual +2;
		numberBiomes[2].text = (GameController.instance.Nivell +2).ToString();


		if (actualBiome == spritesBiomes.Length)
			actualBiome = 0;
		spriteBiomes[0].sprite = spritesBiomes[actualBiome];

		if (nextBiome == spritesBiomes.Length + 1)
			nextBiome = 1;
		else if (nextBiome == spritesBiomes.Length)
			nextBiome = 0;
		spriteBiomes[1].sprite = spritesBiomes[nextBiome];

		if (lastBiome == spritesBiomes.Length + 2)
			lastBiome = 2;
		else if (lastBiome == spritesBiomes.Length + 1)
			lastBiome = 1;
		else if (lastBiome == spritesBiomes.Length)
			lastBiome = 0;
		spriteBiomes[2].sprite = spritesBiomes[lastBiome];
	}

	public void updateData()
	{
		// The boss button is hidden while the world generator reports mayBeBoss and shown
		// otherwise.
		if (GameController.instance.worldGenerator.mayBeBoss){
			bossButton.gameObject.SetActive(false);
		}else{
			bossButton.gameObject.SetActive(true);
		}

		if (GameController.instance.coinsToCollect > 0)
		{
			coinsButton.gameObject.SetActive(true);
		}else{
			coinsButton.gameObject.SetActive(false);
		}

		if (GameController.instance.characters[1].level > 0)
		{
			spriteAxe.SetActive(true);
		}else{
			spriteAxe.SetActive(false);
		}

		if (GameController.instance.characters[2].level > 0)
		{
			spriteNinja.SetActive(true);
		}else{
			spriteNinja.SetActive(false);
		}

		// Counts are read from the shared God currency stores and passed through
		// NumberConvertor.formatNumber.
		numberCoins.text = NumberConvertor.formatNumber(God.coins.Get());
		numberDiamonds.text = NumberConvertor.formatNumber(God.diamonds.Get());
	}
}
