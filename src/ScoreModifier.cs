/// <summary>
/// Three score modifier values: Double, ReDouble, SaintVincent.
/// </summary>
public enum ScoreModifier {
	Double,
	ReDouble,
	SaintVincent
}
