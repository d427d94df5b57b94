/// <summary>
/// Kept in a room's properties: rooms in play are not listed to join.
/// </summary>
public enum MatchState {
	Waiting,
	InPlay
}
