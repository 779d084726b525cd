/// <summary>
/// A player's entry in FacebookCity.worldFriends; nothing reads one yet.
/// </summary>
public class UserRanking {
}
