/*
 * A Participant with its own list of cards as strings.
 */
using System.Collections.Generic;

public class CpuParticipant : Participant {
	public List<string> cards {
		get;
		set;
	}
}
