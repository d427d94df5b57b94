namespace EvbetroStudios.GuiTools {
	/// <summary>
	/// Where an area sits in its parent: a row (top, middle, bottom) and a column (left, centre,
	/// right), read as value / 3 and value % 3. The upper-case and Middle names are other names of the
	/// same places.
	/// </summary>
	public enum ScreenAlignment {
		TopLeft, Top, TopRight,
		Left, Center, Right,
		BottomLeft, Bottom, BottomRight,
		UPPER_CENTER = Top,
		MIDDLE_CENTER = Center,
		LeftCenter = Left,
		MiddleLeft = Left
	}
}
