/// <summary>
/// Pages of the menu GUI; Main.currentGuiPage holds the one showing.
/// </summary>
public enum GuiPage {
	Language,
	Main,
	MainMenu,
	Loading,
	ViewRooms,
	CreateMatch,
	EnterPassword,
	Options
}
