/// <summary>
/// A player at the table; the name labels its seat and must be unique.
/// </summary>
public class Participant {
	public string name {
		get;
		set;
	}
}
