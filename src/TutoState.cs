/// <summary>
/// Tutorial states that other screens test; the values are the steps of TutorialController.playState.
/// </summary>
public static class TutoState {

	// Perks panel open: buying any perk moves on.
	public const int TUTO_GO_OPTIONS = 12;
	// The "+10" prestige box shows; opening the prestige popup moves on.
	public const int TUTO_GO_PRESTIGE = 18;
	// Prestige popup open: confirming moves on to the relic step (20).
	public const int TUTO_DO_PRESTIGE = 19;
	// From here on the prestige popup shows the real shards, not a fixed 10.
	public const int TUTO_3RD_PRESTIGE_FIGHT = 21;
}
