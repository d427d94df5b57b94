/// <summary>
/// The order of these suits fixes card names, deck sprites and trump values 0 to 3.
/// </summary>
public enum Suit {
	Golds,
	Swords,
	Cups,
	Clubs
}
