using UnityEngine;

/// <summary>
/// The game's root: holds the UI, the two balances, the saved states, the player profile and the
/// connection. It wakes before GameController (script execution order), which reads instance and
/// gameStates in its Awake.
/// </summary>
public class God : MonoBehaviour {

	public static God instance;

	public static CashFlow coins;
	public static CashFlow diamonds;
	public static GameStates gameStates;
	public static Connection connection;
	public static PlayerProfile Perfil;

	public GameUI ui;

	void Awake () {
		instance = this;
		gameStates = new GameStates();
		Perfil = new PlayerProfile();
		// The connection runs its downloads as coroutines on God's object.
		connection = GetComponent<Connection>();
	}
}
