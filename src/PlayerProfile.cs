/// <summary>
/// The player's own social profile, filled in after a Facebook login.
/// </summary>
public class PlayerProfile {

	public string FacebookID;
	public string Image;
}
