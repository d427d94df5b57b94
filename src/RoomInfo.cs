/// <summary>
/// A room as the room list shows it.
/// </summary>
public class RoomInfo {
	public string id;
	public string name;
	public int players;
	public string variant;
	public string password;
	public string score;
}
