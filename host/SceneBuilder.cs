/*
 * Builds the whole game scene in code, then loads it and runs its first frame. Build creates the
 * root objects, adds the game's components and wires their fields by hand. It also creates
 * parentless prefab objects (blocks, enemies, effects, list boxes) that the scripts instantiate
 * later. Every object passes through Obj, which records it in made. After the hand wiring,
 * FillEngineFields walks made and gives each public engine-typed field that is still null or empty
 * a placeholder child, sized from arrayLengths. Only after that pass can Build reparent and hide
 * some of those placeholders and hand the roots to EngineLoop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Builds what the game's Unity scene holds: the objects, their components and inspector values,
// the prefabs they instantiate; then loads it and runs its first frame.
public static class SceneBuilder
{
	// Enemies and bosses of the biomes in GenController.Biomes order: Plain, Ice, Cave, Lava, Laser, Summer.
	static readonly string[][] biomeEnemies = {
		new[] { "Slime", "Wolf" }, new[] { "Yeti", "Penguin" }, new[] { "Bat", "Spider" },
		new[] { "Imp", "Salamander" }, new[] { "Drone", "Robot" }, new[] { "Crab", "Coconut" } };
	/// <summary>
	/// One boss per biome, in the same order as biomeEnemies. BlockPrefab gives each boss an
	/// offsetY of 2 and sets amIBoss on it.
	/// </summary>
	static readonly string[] biomeBosses = { "Troll", "Ice Giant", "Cave Worm", "Fire Demon", "Mech", "Shark" };

	// Heroes 0-2 (locale keys "_knight" ...) and the levels that unlock them.
	static readonly string[] heroNames = { "Knight", "Archer", "Mage" };
	/// <summary>
	/// Index i goes to hero i's unlocksAtLevel. So the Archer unlocks at level 3 and the Mage at
	/// level 10.
	/// </summary>
	static readonly int[] heroUnlocks = { 0, 3, 10 };

	// Abilities in AbilitiesController slot order (OUTRUN .. METAMORPH).
	static readonly string[] abilityNames = { "Outrun", "Black Hole", "Wipes", "Big Hits", "Flashback", "Metamorph" };
	/// <summary>
	/// Index i of these four arrays sets ability slot i in Build. belongsToCharacter is a hero
	/// index 0-2, so the Knight owns Outrun and Black Hole, the Archer owns Wipes and Big Hits, and
	/// the Mage owns the last two.
	/// </summary>
	static readonly float[] abilityDurations = { 10, 5, 30, 30, 5, 30 };
	static readonly int[] abilityCooldowns = { 300, 600, 900, 1200, 1800, 3600 };
	static readonly int[] abilityOwners = { 0, 0, 1, 1, 2, 2 };
	static readonly int[] abilityUnlocks = { 0, 15, 20, 28, 59, 70 };

	// Mercenaries 1-10: names and unlock levels (EffectsController.checkNews lists the later ones).
	static readonly string[] mercNames = { "Squire", "Slinger", "Monk", "Ranger", "Cleric", "Lancer", "Druid", "Gunner", "Brewer", "Cooper" };
	/// <summary>
	/// Index i belongs to the mercenary whose id is i + 1. For example, Cooper (id 10) unlocks at
	/// level 78.
	/// </summary>
	static readonly int[] mercUnlocks = { 0, 4, 6, 12, 23, 36, 45, 55, 66, 78 };

	const int RelicCount = 22;     // rows of Data/Relics
	const int UnlocksPerMerc = 6;  // rows per merc in Data/MercUnlocks

	// Lengths of the inspector arrays and lists of engine objects, by field name; others stay empty.
	static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int>();

	/// <summary>
	/// A later call for the same name overwrites the earlier length.
	/// </summary>
	static void Lengths(int n, params string[] names) {
		foreach (string s in names) arrayLengths[s] = n;
	}

	/// <summary>
	/// The keys "heroNames" and "abilityNames" belong to the UI scripts' engine-typed arrays, not
	/// to this class's string arrays. String fields are never filled by FillEngineFields.
	/// </summary>
	static SceneBuilder() {
		Lengths(3, "heroGameobjects", "heroNames", "heroLevels", "heroDamage", "heroPortraits", "nextLevelDmg",
			"criticalChance", "criticalDamage", "heroSprites", "numberBiomes", "spriteBiomes");
		Lengths(6, "abilityGameobjects", "abilityNextDmg", "abilityNames", "abilityLevels", "abilityCurrent", "imageDurations",
			"titleButtons", "infoButtons", "iconAbilities", "innerIconAbilities", "textAbilities", "innerTextAbilities",
			"spritesBiomes", "sprites");
		Lengths(10, "mercGameobjects", "mercNames", "mercDescriptions", "mercLevels", "mercCosts", "mercUpgrades",
			"mercButtons", "mercPortraits", "effectWipes", "spritesMercs", "coins");
		Lengths(UnlocksPerMerc, "animsUnlocks1", "animsUnlocks2", "animsUnlocks3", "animsUnlocks4", "animsUnlocks5",
			"animsUnlocks6", "animsUnlocks7", "animsUnlocks8", "animsUnlocks9", "animsUnlocks10",
			"iconsUnlocks", "textsUnlocks", "textsValue", "textsLevelUnlocks", "backgroundUnlocks");
		Lengths(RelicCount, "icons", "spritesIcons");
		Lengths(13, "iconsAchivements");
		Lengths(4, "leagueSprites");
		Lengths(5, "starsFilled");
		// One placeholder texture per biome list is enough to give each list a non-empty first
		// entry.
		Lengths(1, "texturesPradera", "texturesIce", "texturesLaser", "texturesLava", "texturesSummer");
	}

	/// <summary>
	/// Every object Obj creates, in creation order. FillEngineFields walks it by index while it
	/// keeps growing, so placeholders made during that pass are themselves filled too.
	/// </summary>
	static List<GameObject> made;

	/// <summary>
	/// The order matters. All hand wiring comes before FillEngineFields, because that pass skips
	/// fields already set. The reparenting and hiding that follow it rely on the placeholders it
	/// creates.
	/// </summary>
	public static void Build(string prefsPath) {
		EngineLoop.Reset();
		PlayerPrefs.FilePath = prefsPath;
		PromoServer.Register();
		// A new list for each build, so objects from a previous Build are not walked again.
		made = new List<GameObject>();
		List<GameObject> roots = new List<GameObject>();

		// The camera: UIGame sets its viewport, the camera shake moves it.
		GameObject camGo = Root("Main Camera", roots);
		Camera mainCam = camGo.AddComponent<Camera>();

		// God, its connection and the UI tree.
		GameObject godGo = Root("God", roots);
		God god = godGo.AddComponent<God>();
		godGo.AddComponent<Connection>();
		GameUI ui = Add<GameUI>("UI", godGo.transform);
		god.ui = ui;
		ui.uiGlobal = Add<UIGlobal>("UIGlobal", ui.transform);
		UIGame uiGame = Add<UIGame>("UIGame", ui.uiGlobal.transform);
		ui.uiGlobal.uiGame = uiGame;
		uiGame.mainCam = mainCam;
		uiGame.panelBoss = Obj("panelBoss", uiGame.transform, false);

		UIHeader header = Add<UIHeader>("UIHeader", uiGame.transform);
		uiGame.uiHeader = header;
		header.parentBalls = Obj("parentBalls", header.transform).transform;
		for (int i = 0; i < 3; i++) Obj("ball" + i, header.parentBalls);
		header.coinsButton = Add<Button>("coinsButton", header.transform);

		// Panel buttons in the tutorial's order: heroes, mercenaries, relics, store.
		Transform buttonsParent = Obj("PanelButtons", uiGame.transform).transform;
		// These four buttons are used again later as the tutorial's panel buttons. Index 0-3
		// follows buttonNames.
		Button[] panelButtons = new Button[4];
		Animator[] buttonAnims = new Animator[4];
		string[] buttonNames = { "ButtonHeroes", "ButtonMercenaries", "ButtonRelics", "ButtonStore" };
		for (int i = 0; i < 4; i++) {
			panelButtons[i] = Add<Button>(buttonNames[i], buttonsParent);
			buttonAnims[i] = panelButtons[i].gameObject.AddComponent<Animator>();
		}
		uiGame.animButtonHeroes = buttonAnims[0];
		uiGame.animButtonMercenarios = buttonAnims[1];
		uiGame.animButtonReliquias = buttonAnims[2];
		uiGame.animButtonStore = buttonAnims[3];

		// The four side panels, closed; each panel object holds its UI script and its animator.
		UIHeroes uiHeroes = Add<UIHeroes>("PanelHeroes", uiGame.transform, false);
		uiGame.uiHeroes = uiHeroes;
		uiGame.panelHeroes = uiHeroes.gameObject;
		uiGame.animPanelHeroes = uiHeroes.gameObject.AddComponent<Animator>();
		// Each side panel gets its own ScrollRect child. The tutorial later collects these four in
		// the same order as the buttons.
		uiHeroes.scrollFletxes = Add<ScrollRect>("Scroll", uiHeroes.transform);
		// Each level-up button holds its cost text, which updateData tints by what the coins afford.
		uiHeroes.heroButtons = new Button[3];
		uiHeroes.nextLevelCosts = new Text[3];
		for (int i = 0; i < 3; i++) {
			uiHeroes.heroButtons[i] = Add<Button>("heroButtons[" + i + "]", uiHeroes.transform);
			uiHeroes.nextLevelCosts[i] = Add<Text>("nextLevelCosts[" + i + "]", uiHeroes.heroButtons[i].transform);
		}
		uiHeroes.abilityButtons = new Button[6];
		uiHeroes.abilityNextCost = new Text[6];
		for (int i = 0; i < 6; i++) {
			uiHeroes.abilityButtons[i] = Add<Button>("abilityButtons[" + i + "]", uiHeroes.transform);
			uiHeroes.abilityNextCost[i] = Add<Text>("abilityNextCost[" + i + "]", uiHeroes.abilityButtons[i].transform);
		}

		UIMercenary uiMercs = Add<UIMercenary>("PanelMercenaries", uiGame.transform, false);
		uiGame.uiMercenaries = uiMercs;
		uiGame.panelMercenarios = uiMercs.gameObject;
		uiGame.animPanelMercenarios = uiMercs.gameObject.AddComponent<Animator>();
		uiMercs.scrollFletxes = Add<ScrollRect>("Scroll", uiMercs.transform);

		UIRelics uiRelics = Add<UIRelics>("PanelRelics", uiGame.transform, false);
		uiGame.uiRelics = uiRelics;
		uiGame.panelReliquias = uiRelics.gameObject;
		uiGame.animPanelReliquias = uiRelics.gameObject.AddComponent<Animator>();
		uiRelics.scrollFletxes = Add<ScrollRect>("Scroll", uiRelics.transform);
		// An inactive template under the relics scroll, used as the panel's box prefab.
		uiRelics.prefabBox = Add<UIRelicBox>("RelicBox", uiRelics.scrollFletxes.transform, false).gameObject;

		UIPerks uiPerks = Add<UIPerks>("PanelPerks", uiGame.transform, false);
		uiGame.uiPerks = uiPerks;
		uiGame.panelPerks = uiPerks.gameObject;
		uiGame.animPanelStore = uiPerks.gameObject.AddComponent<Animator>();
		uiPerks.scrollFletxes = Add<ScrollRect>("Scroll", uiPerks.transform);
		// Six pairs are added in alternation under the scroll content. A perk box comes first in
		// each pair, then its diamond pack box.
		uiPerks.boxesReal = new List<UIBuyDiamondBox>();
		uiPerks.boxesChange = new List<UIChangeDiamondBox>();
		for (int i = 0; i < 6; i++) {
			uiPerks.boxesChange.Add(Add<UIChangeDiamondBox>("Perk" + i, uiPerks.scrollFletxes.transform));
			uiPerks.boxesReal.Add(Add<UIBuyDiamondBox>("DiamondPack" + i, uiPerks.scrollFletxes.transform));
		}

		// Skills bar: one button per ability slot.
		UISkills uiSkills = Add<UISkills>("UISkills", uiGame.transform);
		uiGame.panelSkills = uiSkills.gameObject;
		uiSkills.buttonsSkills = new Button[6];
		// Child names drop the spaces, so "Black Hole" becomes "SkillBlackHole".
		for (int i = 0; i < 6; i++) uiSkills.buttonsSkills[i] = Add<Button>("Skill" + abilityNames[i].Replace(" ", ""), uiSkills.transform);

		UISkillsShow uiSkillsShow = Add<UISkillsShow>("UISkillsShow", uiGame.transform);
		UITutorial uiTutorial = Add<UITutorial>("UITutorial", uiGame.transform);
		UIBarraSocial barraSocial = Add<UIBarraSocial>("UIBarraSocial", uiGame.transform);
		EnemyInfoPanel enemyInfo = Add<EnemyInfoPanel>("EnemyInfoPanel", uiGame.transform, false);
		UIAlertAchivement alertAchievement = Add<UIAlertAchivement>("AlertAchievement", uiGame.transform);
		BossTimer bossTimer = Add<BossTimer>("BossTimer", uiGame.transform, false);
		UIRelicReward relicReward = Add<UIRelicReward>("RelicReward", uiGame.transform, false);

		// Popups, all closed.
		UIPopups pops = Add<UIPopups>("UIPopups", ui.transform);
		ui.uiPopups = pops;
		pops.uiVideos = Add<UIVideo>("PopupVideo", pops.transform, false);
		pops.uiOptions = Add<UIOptions>("PopupOptions", pops.transform, false);
		pops.uiFriends = Add<UIFriends>("PopupFriends", pops.transform, false);
		pops.uiAchivements = Add<UIAchivements>("PopupAchievements", pops.transform, false);
		pops.uiStats = Add<UIStats>("PopupStats", pops.transform, false);
		pops.uiMercInfo = Add<UIMercInfo>("PopupMercInfo", pops.transform, false);
		pops.uiCredits = Add<UICredits>("PopupCredits", pops.transform, false);
		pops.uiPrestige = Add<UIPrestige>("PopupPrestige", pops.transform, false);
		pops.uiExit = Add<UIExit>("PopupExit", pops.transform, false);
		pops.uiRanking = Add<UIRankingGlobal>("PopupRanking", pops.transform, false);
		pops.uiNoCurrency = Add<UINoCurrency>("PopupNoCurrency", pops.transform, false);
		// The same eleven objects as the fields above, in the same order.
		pops.popups = new GameObject[] { pops.uiVideos.gameObject, pops.uiOptions.gameObject, pops.uiFriends.gameObject,
			pops.uiAchivements.gameObject, pops.uiStats.gameObject, pops.uiMercInfo.gameObject, pops.uiCredits.gameObject,
			pops.uiPrestige.gameObject, pops.uiExit.gameObject, pops.uiRanking.gameObject, pops.uiNoCurrency.gameObject };
		uiMercs.uiInfoMerc = pops.uiMercInfo;
		uiMercs.popupInfoMerc = pops.uiMercInfo.gameObject;
		// One Animator is stored in both the mercenary panel and the info popup, so both drive the
		// same component.
		uiMercs.animMercInfo = pops.uiMercInfo.animMercInfo = pops.uiMercInfo.gameObject.AddComponent<Animator>();
		// A null parent leaves these boxes out of roots, so they act as prefabs rather than scene
		// objects.
		pops.uiFriends.boxPrefab = Add<UIBoxFriend>("FriendBox", null).gameObject;
		pops.uiRanking.boxPrefab = Add<UIBoxRanking>("RankingBox", null).gameObject;
		UIBoxAchivement achievementBox = Add<UIBoxAchivement>("AchievementBox", null);
		pops.uiAchivements.prefabBoxAchi = achievementBox.gameObject;
		// Five stars, each given a RectTransform and its own StarsVideoTween.
		pops.uiVideos.stars = new RectTransform[5];
		for (int i = 0; i < 5; i++) {
			GameObject star = Obj("star" + i, pops.uiVideos.transform);
			pops.uiVideos.stars[i] = star.AddComponent<RectTransform>();
			star.AddComponent<StarsVideoTween>();
		}

		// The game controller and every controller it names.
		GameObject gcGo = Root("GameController", roots);
		GameController gc = gcGo.AddComponent<GameController>();
		gc.uiBarraSocial = barraSocial;
		gc.enemyPool = Add<EnemyPool>("EnemyPool", gcGo.transform);
		gc.enemyPool.attackDistance = 17;   // the reach OutrunAbility.endAbility restores
		gc.playerProgression = Add<PlayerProgression>("PlayerProgression", gcGo.transform);
		gc.mercenaryControl = Add<MercenaryControl>("MercenaryControl", gcGo.transform);
		gc.abilitiesControl = Add<AbilitiesController>("AbilitiesController", gcGo.transform);
		gc.relicsController = Add<RelicsController>("RelicsController", gcGo.transform);
		gc.prestigeController = Add<PrestigeController>("PrestigeController", gcGo.transform);
		gc.effectsController = Add<EffectsController>("EffectsController", gcGo.transform);
		gc.statsController = Add<StatsController>("StatsController", gcGo.transform);
		gc.skyController = Add<SkyboxController>("SkyboxController", gcGo.transform);
		gc.achivementController = Add<AchivementsController>("AchivementsController", gcGo.transform);
		gc.ambientController = Add<AmbientController>("AmbientController", gcGo.transform);
		gc.tutorialController = Add<TutorialController>("TutorialController", gcGo.transform);
		gc.fairyController = Add<FairyController>("FairyController", gcGo.transform);

		// Heroes, each with a pool of bullets (and triple-attack bullets) under its hand.
		GameObject heroesGo = Root("Heroes", roots);
		// Fixed at three entries, matching heroNames and heroUnlocks.
		gc.characters = new PlayerController[3];
		for (int i = 0; i < 3; i++) {
			PlayerController pc = Add<PlayerController>(heroNames[i], heroesGo.transform);
			// Heroes stand at x = -2, 0 and 2 for i = 0, 1, 2.
			pc.transform.position = new Vector3(-2 + 2 * i, 0, 0);
			pc.idCharacter = i;
			pc.nameCharacter = heroNames[i];
			pc.unlocksAtLevel = heroUnlocks[i];
			// For example, the Knight gets "attack_knight".
			pc.sound_atack_base = "attack_" + heroNames[i].ToLower();
			pc.thisAnim = Add<Animator>("Animator", pc.transform);
			Transform hand = Obj("Hand", pc.transform).transform;
			hand.localPosition = new Vector3(0, 1, 0);
			// Both pools hold three inactive objects each, parented to the hand one unit above the
			// hero.
			pc.bullets = Bullets("Bullet", hand);
			pc.tripBullets = Bullets("TripleBullet", hand);
			gc.characters[i] = pc;
		}

		// Mercenaries 1-10, shown once hired; 9 and 10 throw barrels.
		GameObject mercsGo = Root("Mercenaries", roots);
		gc.mercenaryControl.mercenaries = new GameObject[10];
		List<Mercenary> mercs = new List<Mercenary>();
		for (int i = 0; i < 10; i++) {
			// Inactive until hired. The id starts at 1, so it is one more than the array index.
			Mercenary m = Add<Mercenary>(mercNames[i], mercsGo.transform, false);
			m.id = i + 1;
			m.name = mercNames[i];
			m.unlocksAtLevel = mercUnlocks[i];
			m.baseTimePerAttack = 2;
			m.animMercenary = Add<Animator>("Animator", m.transform);
			// Only Brewer (id 9) and Cooper (id 10) get the inactive Barrel child. Its AutoDestroy
			// time is 1.
			if (m.id >= 9) {
				m.barril = Add<Animator>("Barrel", m.transform, false).gameObject;
				m.barril.AddComponent<AutoDestroy>().timeToDie = 1;
			}
			gc.mercenaryControl.mercenaries[i] = m.gameObject;
			mercs.Add(m);
		}

		// Abilities in slot order; each object wakes when its skill starts.
		AbilitiesController abilitiesControl = gc.abilitiesControl;
		abilitiesControl.skillsUi = uiSkills;
		OutrunAbility outrun = Add<OutrunAbility>("Outrun", abilitiesControl.transform, false);
		Add<Animator>("Renderer", outrun.transform);
		WipesAbility wipes = Add<WipesAbility>("Wipes", abilitiesControl.transform, false);
		// The same list as the ten mercenaries, so Wipes sees all of them, hired or not.
		wipes.mercenaries = mercs;
		BigHitsAbility bigHits = Add<BigHitsAbility>("BigHits", abilitiesControl.transform, false);
		// A new list copied from the characters array. Replacing the array later does not change
		// this list.
		bigHits.characters = new List<PlayerController>(gc.characters);
		MetamorphAbility metamorph = Add<MetamorphAbility>("Metamorph", abilitiesControl.transform, false);
		metamorph.characters = new List<PlayerController>(gc.characters);
		// The element order must match abilityNames, because the loop below sets slot i from index
		// i of the static arrays. Black Hole and Flashback are created inline here.
		abilitiesControl.abilities = new Ability[] { outrun, Add<AbsorbAbility>("BlackHole", abilitiesControl.transform, false), wipes, bigHits,
			Add<FlashbackAbility>("Flashback", abilitiesControl.transform, false), metamorph };
		for (int i = 0; i < 6; i++) {
			Ability a = abilitiesControl.abilities[i];
			a.name = abilityNames[i];
			a.baseDuration = abilityDurations[i];
			a.baseCooldown = abilityCooldowns[i];
			a.belongsToCharacter = abilityOwners[i];
			a.unlocksAtLevel = abilityUnlocks[i];
		}

		// The world generator and its block prefab (terrain, enemies, decorations).
		GameObject worldGo = Root("World", roots);
		GenController gen = worldGo.AddComponent<GenController>();
		gc.worldGenerator = gen;
		gen.blockDestination = Obj("BlockDestination", worldGo.transform);
		// Both destinations sit at z = -1000, far behind the heroes at z = 0.
		gen.blockDestination.transform.position = new Vector3(0, 0, -1000);
		gen.flashbackDestination = Obj("FlashbackDestination", worldGo.transform);
		gen.flashbackDestination.transform.position = new Vector3(0, 0, -1000);
		gen.textureTransitions = Add<TextureTransitions>("TextureTransitions", worldGo.transform);
		gen.minDistanceToStop = 1;  // the value OutrunAbility.endAbility restores
		gen.prefabBlock = BlockPrefab();

		// Effects, coins and damage numbers.
		EffectsController fx = gc.effectsController;
		// HitEffect lasts 0.5 and the explosions and rewind effect last 1. See Effect.
		fx.boxerHit = Effect("HitEffect", 0.5f);
		fx.effectExplode = Effect("Explosion", 1);
		fx.effectExplodeBoss = Effect("BossExplosion", 1);
		fx.effectExplodeRock = Effect("RockExplosion", 1);
		fx.effectRewindEnemy = Effect("RewindEffect", 1);
		// The camera object itself is what the shake moves.
		fx.cameraShake = camGo;
		fx.coinDestination = Obj("CoinDestination", fx.transform);
		// Coins fly toward this point, eight units up.
		fx.coinDestination.transform.position = new Vector3(0, 8, 0);
		fx.coinParent = Obj("Coins", fx.transform).transform;
		fx.prefabsCoins = new List<GameObject>();
		// Ten inactive coin templates under Coins. Each MoveTo destroys its coin when it arrives.
		for (int i = 0; i < 10; i++) {
			Coin coin = Add<Coin>("Coin", fx.coinParent, false);
			coin.gameObject.AddComponent<MoveTo>().destroyOnArrive = true;
			fx.prefabsCoins.Add(coin.gameObject);
		}
		// Both number prefabs are inactive, hold a Text, and use AutoDeactivate with 0.6 rather
		// than AutoDestroy.
		fx.numberEnemy = DamageNumber("NumberEnemy", fx.transform);
		fx.numberCrit = DamageNumber("NumberCrit", fx.transform);
		fx.uiAlertAchivement = alertAchievement;
		fx.enemyInfoPanel = enemyInfo;
		fx.uiSkillsShow = uiSkillsShow;
		fx.bossTimer = bossTimer.gameObject;

		// Tutorial: the buttons it hides and shows, the panels' scrolls, the collect-coins button.
		TutorialController tut = gc.tutorialController;
		tut.uiTutorial = uiTutorial;
		tut.buttonPanels = panelButtons;
		// Both arrays refer to the same four buttons: one as Button components, one as their
		// GameObjects.
		tut.panelButtons = Array.ConvertAll(panelButtons, b => b.gameObject);
		tut.abilityButtons = Array.ConvertAll(uiSkills.buttonsSkills, b => b.gameObject);
		// Scroll order matches the panel buttons: heroes, mercenaries, relics, store.
		tut.scrolls = new ScrollRect[] { uiHeroes.scrollFletxes, uiMercs.scrollFletxes, uiRelics.scrollFletxes, uiPerks.scrollFletxes };
		tut.buttonMoney = header.coinsButton.gameObject;

		gc.relicsController.relicReward = relicReward;
		gc.relicsController.relicRewardObj = relicReward.gameObject;
		gc.prestigeController.relicsCost = new int[RelicCount];
		// The cost grows quadratically: relic 0 costs 5·1·2 = 10, relic 1 costs 5·2·3 = 30, and
		// relic 21 costs 5·22·23 = 2530.
		for (int i = 0; i < RelicCount; i++) gc.prestigeController.relicsCost[i] = 5 * (i + 1) * (i + 2);

		gc.ambientController.Ambients = new List<Ambient>();
		// One Ambient per biome, with b cast to GenController.Biomes in order 0-5. All share a
		// decoration density of 1-3, an x range of 120-180, and no effects.
		for (int b = 0; b < 6; b++) {
			Ambient amb = new Ambient();
			amb.biomeRef = (GenController.Biomes)b;
			amb.minDecoDensity = 1;
			amb.maxDecoDensity = 3;
			amb.minXDecos = 120;
			amb.maxXDecos = 180;
			amb.effects = new GameObject[0];
			gc.ambientController.Ambients.Add(amb);
		}

		Fairy fairy = Add<Fairy>("Fairy", null);
		// The fairy's range is x from -4 to 4 and y from 3 to 5. It is parentless, so it is kept
		// as the fairy prefab.
		fairy.horizontalLimits = new float[] { -4, 4 };
		fairy.verticalLimits = new float[] { 3, 5 };
		gc.fairyController.fairyPrefab = fairy.gameObject;

		// The tap plane and the other singletons.
		Add<PlaneEvents>("Plane", Root("Touch", roots).transform);
		Root("InApps", roots).AddComponent<InAppsCity>();
		Root("Facebook", roots).AddComponent<FacebookCity>();
		Root("ServerNotifications", roots).AddComponent<ServerNotifications>();
		RenmeTraCrosspromo promo = Root("Crosspromo", roots).AddComponent<RenmeTraCrosspromo>();
		// first_session_hours_cap is 0. The promo panel starts inactive with its Image inside.
		promo.gameID = 1;
		promo.first_session_hours_cap = 0;
		promo.promoPanel = Obj("promoPanel", promo.transform, false);
		promo.promoImage = Add<Image>("promoImage", promo.promoPanel.transform);

		// Runs after every hand-set field, because it fills only fields that are still null or
		// empty. Everything below depends on the placeholders it creates.
		FillEngineFields();
		// The merc panel's unlock badges stay hidden until their unlock is reached.
		foreach (Animator[] badges in new[] { uiMercs.animsUnlocks1, uiMercs.animsUnlocks2, uiMercs.animsUnlocks3, uiMercs.animsUnlocks4,
			uiMercs.animsUnlocks5, uiMercs.animsUnlocks6, uiMercs.animsUnlocks7, uiMercs.animsUnlocks8, uiMercs.animsUnlocks9, uiMercs.animsUnlocks10 }) {
			foreach (Animator a in badges) a.gameObject.SetActive(false);
		}
		// Each row's texts, images and buttons sit in its row object, so a hidden row hides them; the cover's text sits in the cover.
		for (int i = 0; i < 3; i++) foreach (Component c in new Component[] { uiHeroes.heroNames[i], uiHeroes.heroLevels[i], uiHeroes.heroDamage[i],
			uiHeroes.heroPortraits[i], uiHeroes.nextLevelDmg[i], uiHeroes.heroButtons[i] }) c.transform.SetParent(uiHeroes.heroGameobjects[i].transform, false);
		for (int i = 0; i < 6; i++) foreach (Component c in new Component[] { uiHeroes.abilityButtons[i], uiHeroes.abilityNextDmg[i], uiHeroes.abilityNames[i],
			uiHeroes.abilityLevels[i], uiHeroes.abilityCurrent[i] }) c.transform.SetParent(uiHeroes.abilityGameobjects[i].transform, false);
		for (int i = 0; i < 10; i++) foreach (Component c in new Component[] { uiMercs.mercNames[i], uiMercs.mercDescriptions[i], uiMercs.mercLevels[i],
			uiMercs.mercCosts[i], uiMercs.mercUpgrades[i], uiMercs.mercButtons[i], uiMercs.mercPortraits[i] }) c.transform.SetParent(uiMercs.mercGameobjects[i].transform, false);
		uiHeroes.prestigeCoverText.transform.SetParent(uiHeroes.prestigeCover.transform, false);

		// Only the objects in roots are loaded. Parentless objects made with Obj stay out of the
		// scene as prefabs.
		EngineLoop.LoadScene(roots, new Type[] { typeof(God), typeof(GameUI), typeof(MercenaryControl), typeof(EnemyPool),
			typeof(AmbientController), typeof(GameController), typeof(GenController) });
		// One frame runs, so Build returns with the scene already started.
		EngineLoop.Frame();
	}

	// ---- the block prefab and what it spawns ----

	static GameObject BlockPrefab() {
		// The block is parentless, so it is a prefab. GenController's prefabBlock points at it.
		GameObject block = Obj("Block", null);
		BlockGen bg = block.AddComponent<BlockGen>();
		block.AddComponent<MoveTo>();

		TerrainGen terrain = Add<TerrainGen>("Terrain", block.transform);
		bg.terreno = terrain;
		// Outdoor, Indoor and CaveEntrance have no parent, so they are separate prefabs rather
		// than children of the block.
		terrain.prefabOutdoor = Obj("Outdoor", null);
		terrain.prefabOutdoor.AddComponent<MeshRenderer>();
		terrain.indoor = Obj("Indoor", null);
		terrain.entranceCave = Obj("CaveEntrance", null);

		EnemyGen eg = Add<EnemyGen>("Enemies", block.transform);
		bg.enemies = eg;
		List<GameObject>[] enemyLists = new List<GameObject>[6];
		List<GameObject>[] bossLists = new List<GameObject>[6];
		// For each biome b, every listed enemy gets an offsetY of 1. Its single boss gets an
		// offsetY of 2 and amIBoss.
		for (int b = 0; b < 6; b++) {
			enemyLists[b] = new List<GameObject>();
			foreach (string n in biomeEnemies[b]) enemyLists[b].Add(EnemyPrefab(n, 1, null));
			bossLists[b] = new List<GameObject> { EnemyPrefab(biomeBosses[b], 2, e => e.amIBoss = true) };
		}
		// Index 0 is Plain, which the enemy generator's fields call Pradera.
		eg.enemiesPradera = enemyLists[0]; eg.bossesPradera = bossLists[0];
		eg.enemiesIce = enemyLists[1]; eg.bossesIce = bossLists[1];
		eg.enemiesCave = enemyLists[2]; eg.bossesCave = bossLists[2];
		eg.enemiesLava = enemyLists[3]; eg.bossesLava = bossLists[3];
		eg.enemiesLaser = enemyLists[4]; eg.bossesLaser = bossLists[4];
		eg.enemiesSummer = enemyLists[5]; eg.bossesSummer = bossLists[5];
		// EnemyGen.specials by index: 0 chest, 1 rival, 2 sign, 3 rock before the boss, 4 uber chest, 5 wall, 6 fairy.
		eg.specials = new List<GameObject> {
			EnemyPrefab("Chest", 0.5f, null),
			EnemyPrefab("Rival", 1, e => e.amIFriend = true),
			EnemyPrefab("Sign", 1, null),
			EnemyPrefab("Rock", 2, e => e.amIRock = true),
			EnemyPrefab("Uber Chest", 0.5f, e => e.amIUberChest = true),
			EnemyPrefab("Wall", 1, e => e.amIWall = true),
			EnemyPrefab("Fairy", 2, null) };

		DecorGen decor = Add<DecorGen>("Decor", block.transform);
		bg.decorations = decor;
		// One decoration prefab per biome, each a TreeBreak in a one-item list.
		decor.decoPradera = Deco("Tree");
		decor.decoIce = Deco("Pine");
		decor.decoCave = Deco("Stalagmite");
		decor.decoLava = Deco("Lava Rock");
		decor.decoLaser = Deco("Antenna");
		decor.decoSummer = Deco("Palm");
		return block;
	}

	// An enemy prefab: Enemy with its animator on a child named "Animator".
	static GameObject EnemyPrefab(string name, float offsetY, Action<Enemy> setup) {
		// Parentless, so the enemy is a prefab. The optional setup runs last, after the defaults,
		// and is skipped when null.
		Enemy e = Add<Enemy>(name, null);
		e.name = name;
		e.offsetY = offsetY;
		e.audio_hit_name = "hit";
		e.animator = Add<Animator>("Animator", e.transform);
		if (setup != null) setup(e);
		return e.gameObject;
	}

	static List<GameObject> Deco(string name) {
		return new List<GameObject> { Add<TreeBreak>(name, null).gameObject };
	}

	// A visual effect prefab that removes itself.
	static GameObject Effect(string name, float life) {
		// Parentless, so this is a prefab. timeToDie is the life given by the caller.
		GameObject go = Obj(name, null);
		go.AddComponent<AutoDestroy>().timeToDie = life;
		return go;
	}

	static List<GameObject> Bullets(string name, Transform hand) {
		List<GameObject> list = new List<GameObject>();
		// Three inactive objects, all with the same name, under the hand. Each has a MoveTo.
		for (int i = 0; i < 3; i++) {
			GameObject b = Obj(name, hand, false);
			b.AddComponent<MoveTo>();
			list.Add(b);
		}
		return list;
	}

	static GameObject DamageNumber(string name, Transform parent) {
		// Inactive under the parent, unlike Effect, which makes a parentless prefab.
		NumberDamage nd = Add<NumberDamage>(name, parent, false);
		nd.numberText = Add<Text>("numberText", nd.transform);
		nd.gameObject.AddComponent<AutoDeactivate>().timeToDie = 0.6f;
		return nd.gameObject;
	}

	// ---- the generic pass: every engine-typed inspector field still empty gets a child named after it ----

	static void FillEngineFields() {
		// A for loop over made.Count is used because NewEngineObject appends to made during the
		// loop. A foreach would throw on that change.
		for (int i = 0; i < made.Count; i++) {
			GameObject go = made[i];
			foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>()) {
				// Engine scripts themselves are skipped. For example, Button, Text and ScrollRect
				// live in UnityEngine namespaces, so IsEngine is true for them.
				if (IsEngine(c.GetType())) continue;
				// Only public instance fields are considered. Private serialized fields are never
				// filled.
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					Type t = f.FieldType;
					object v = f.GetValue(c);
					if (IsEngine(t)) {
						// Only a null field gets a placeholder. Any field wired by hand keeps its
						// value.
						if ((UnityEngine.Object)v == null) f.SetValue(c, NewEngineObject(t, f.Name, go.transform));
					} else if (t.IsArray && IsEngine(t.GetElementType())) {
						// A null or empty array is replaced with Length(f.Name) new objects named
						// after the field. For example, "icons" gives icons[0] to icons[21]. A
						// name missing from arrayLengths gives a new empty array.
						if (v == null || ((Array)v).Length == 0) {
							Array arr = Array.CreateInstance(t.GetElementType(), Length(f.Name));
							for (int k = 0; k < arr.Length; k++) arr.SetValue(NewEngineObject(t.GetElementType(), f.Name + "[" + k + "]", go.transform), k);
							f.SetValue(c, arr);
						}
					} else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && IsEngine(t.GetGenericArguments()[0])) {
						if (v == null || ((IList)v).Count == 0) {
							IList list = (IList)Activator.CreateInstance(t);
							for (int k = 0; k < Length(f.Name); k++) list.Add(NewEngineObject(t.GetGenericArguments()[0], f.Name + "[" + k + "]", go.transform));
							f.SetValue(c, list);
						}
					}
				}
			}
		}
	}

	static int Length(string field) {
		int n;
		return arrayLengths.TryGetValue(field, out n) ? n : 0;
	}

	/// <summary>
	/// The namespace test also covers UnityEngine.UI. The game's own scripts have a null namespace,
	/// so they fail the check. For example, Text gives true and God gives false.
	/// </summary>
	static bool IsEngine(Type t) {
		return typeof(UnityEngine.Object).IsAssignableFrom(t) && t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
	}

	static object NewEngineObject(Type t, string name, Transform parent) {
		// Sprites and textures get no GameObject. Each is a fresh 64×64 texture, and a sprite uses
		// a centred pivot at 100 pixels per unit.
		if (t == typeof(Sprite)) return Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f), 100);
		if (t == typeof(Texture2D)) return new Texture2D(64, 64);
		// Every other type gets a new child named after the field. A GameObject or Transform field
		// takes that child itself. Any other type is added to it as a component, so a Text field
		// named title gets a child "title" holding a Text.
		GameObject go = Obj(name, parent);
		if (t == typeof(GameObject)) return go;
		if (t == typeof(Transform)) return go.transform;
		return go.AddComponent(t);
	}

	// ---- helpers ----

	// A new object under parent; with no parent it is an asset (prefab) unless listed as a root.
	static GameObject Obj(string name, Transform parent, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		// Deactivation happens after parenting, so the object is inactive before any component is
		// added by Add.
		if (!active) go.SetActive(false);
		// Recording every object here lets FillEngineFields reach prefabs as well as scene
		// objects.
		made.Add(go);
		return go;
	}

	static GameObject Root(string name, List<GameObject> roots) {
		// Like Obj with no parent, but listed in roots so LoadScene takes it into the scene.
		GameObject go = Obj(name, null);
		roots.Add(go);
		return go;
	}

	static T Add<T>(string name, Transform parent, bool active = true) where T : Component {
		// Creates the object and adds one component of type T. The object is inactive first when
		// active is false.
		return Obj(name, parent, active).AddComponent<T>();
	}
}
