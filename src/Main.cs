/*
 * Drives the menu scene of an online card game with Unity's immediate-mode GUI. OnGUI draws
 * whichever page the static currentGuiPage names, and coroutines move between pages by sliding or
 * fading shared areas out, switching the page, then sliding the next page's areas in. Network
 * requests go through the WarpClient held in myGame: connect, list rooms, fetch live room info,
 * create, join and subscribe. Each reply comes back through a listener event wired in OnEnable,
 * and its handler moves the page flow forward until SubscribeRoomDone loads the multiplayer scene.
 * Player choices are kept in PlayerPrefs under the key constants below, and Start must run before
 * any drawing because it scales the layout numbers in place.
 */
using System.Collections.Generic;
using App42.Gaming;
using UnityEngine;
using com.shephertz.app42.gaming.multiplayer.client.events;
using com.shephertz.app42.gaming.multiplayer.client.command;
using com.shephertz.app42.gaming.multiplayer.client;
using System.Collections;
using System.Linq;
using System;
using UnityEngine.Advertisements;
using EvbetroStudios.GuiTools;

/// <summary>
/// Many layout fields come in pairs of a BRect and an original coordinate. The animation coroutines
/// move the BRect, the draw methods read it on every GUI pass, and each In animation returns it to
/// the stored original.
/// </summary>
public class Main : MonoBehaviour
{	
	public const string takeMyProfileData = "TakeMyProfileData";
	
	#region Inspector settings
	#region Audios
	public AudioClip confirmSound;
	public AudioClip backButtonSound;
	public AudioClip switchSound;
	public AudioClip tutorialSound;
	public AudioClip refreshSound;
	#endregion

	#region Skins
	public GUISkin mySkin;
	#endregion
	
	#region Prefabs
	public GameObject tutorialGuiPrefab;
	#endregion
	#endregion

	/// <summary>
	/// Actions queued here run in Update, in insertion order, until the queue is empty.
	/// DisconnectDone uses it to start a coroutine from the frame loop instead of from inside the
	/// listener callback.
	/// </summary>
	public static readonly Queue<Action> executeOnMainThread = new Queue<Action>();
	
	/// <summary>
	/// Static and public, so other components can switch pages by assigning it; OnGUI reads it on
	/// every pass. As a static field it is not reset when a scene loads, only when the type is
	/// first initialised.
	/// </summary>
	public static GuiPage currentGuiPage = GuiPage.Main;
	
	/// <summary>
	/// Rate per second for every slide and fade: progress grows by deltaTime × 4. At 60 fps (about
	/// 0.0167 s per frame) that is about 0.067 per frame, so one run takes roughly 15 frames, a
	/// quarter of a second.
	/// </summary>
	private float animationSpeed = 4;
	
	/// <summary>
	/// Index into variantStrings, 0 or 1. It is saved to PlayerPrefs and sent as a room property.
	/// </summary>
	private int preferredVariant;
	/// <summary>
	/// Index into scoreStrings, 0 to 3; for example 2 selects "151".
	/// </summary>
	private int preferredScore;
	/// <summary>
	/// PlayerPrefs keys. The variant, score, password and match state keys are also room property
	/// names, which CreateRoom writes and GetLiveRoomInfoDone reads back.
	/// </summary>
	public static readonly string preferredVariantKey = "PreferredVariant";
	public static readonly string preferredScoreKey = "PreferredScore";
	public static readonly string roomNameKey = "RoomName";
	public static readonly string passwordKey = "Password";
	public static readonly string nickKey = "Nick";
	public static readonly string preferredLanguageKey = "Language";
	public static readonly string selectedDeckKey = "Deck";
	public static readonly string matchStateKey = "MatchState";
	string roomName;
	/// <summary>
	/// Starts empty. FromCreateMatchToMatch swaps an empty value for a single space before creating
	/// the room, and GetLiveRoomInfoDone trims it, so such rooms are listed without a lock.
	/// </summary>
	private string password = string.Empty;
	/// <summary>
	/// Built in SetTranslations, so it stays null until a language is set. The variant grid and
	/// GetLiveRoomInfoDone both index into it.
	/// </summary>
	private string[] variantStrings;
	/// <summary>
	/// Score choices, indexed by preferredScore and by the score property of listed rooms.
	/// ShowCreateMatchGui lays them out in four columns.
	/// </summary>
	public static readonly string[] scoreStrings = new string[] {"51", "101", "151", "8D"};

	private bool isBackButtonPressed;
	public Texture2D backButtonTexture;
	public Texture2D backButtonPressedTexture;
	public Texture2D logoTexture;
	public Texture2D butifarrinTexture;
	public Texture2D facebookTexture;
	public Texture2D facebookAlternateTexture;
	public Texture2D rateTexture;
	public Texture2D rateAlternateTexture;
	public Texture2D moreGamesTexture;
	public Texture2D moreGamesAlternateTexture;
	public Texture2D optionsTexture;
	public Texture2D optionsAlternateTexture;
	public Texture2D questionTexture;
	public Texture2D questionTextureHover;
	public Texture2D lockTexture;
	public Texture2D scrollUpTexture;
	public Texture2D scrollDownTexture;
	public Texture2D refreshTexture;
	public Texture2D refreshAlternateTexture;
	public Texture2D[] deckTextures;
	/// <summary>
	/// Guard shared by all tutorial buttons, so only one TutorialButtonPressed is pending at a
	/// time.
	/// </summary>
	private bool isTutorialPressed;
	public BRect butifarrinArea { get; set; }
	public float butifarrinOriginalY { get; set; }
	public BRect rightBodyArea { get; set; } 
	public float originalRightBodyX { get; set; }
	public BRect backButtonArea { get; set; }
	private Rect logoArea;
	private BRect refreshButtonArea;
	private float refreshButtonOriginalX;
	private BRect headerButtonsArea;
	private float headerButtonsOriginalX;
	private BRect createRoomBodyArea;
	private float createRoomBodyOriginalX;
	private Rect sectionTitleArea;
	private float backButtonOriginalX;
	/// <summary>
	/// Its alpha is faded by SectionTitleInAnimation and SectionTitleOutAnimation and applied while
	/// ShowSectionTitle draws.
	/// </summary>
	private Color titleColor = Color.white;
	/// <summary>
	/// Its alpha is faded by FadeInRooms and FadeOutRooms. It tints only the room rows, not the
	/// list header or frame.
	/// </summary>
	private Color roomsColor = Color.white;
	public int sectionTitleFontSize { get; set; }
	public int labelFontSize { get; set; }
	public int bigFontSize { get; set; }
	public float labelBottomMargin { get; set; }
	public float mediumButtonHeight { get; set; }
	public float mediumButtonWidth { get; set; }
	public int mediumButtonFontSize { get; set; }
	public float roomNameTextAndPasswordFieldHeight { get; set; }
	public float variantAndScoreButtonHeight { get; set; }
	public float variantButtonWidth { get; set; }
	public float scoreButtonWidth { get; set; }

	/// <summary>
	/// Each MyBool holds the pressed state of one texture button. Its Value picks the alternate
	/// texture while PressTextureButton or TutorialButtonPressed holds it true for 0.2 seconds.
	/// </summary>
	private MyBool connectTutorialPressed = new MyBool();
	private MyBool userTutorialPressed = new MyBool();
	private MyBool joinMatchTutorialPressed = new MyBool();
	private MyBool createMatchTutorialPressed = new MyBool();
	private MyBool deckTutorialPressed = new MyBool();
	private MyBool roomNameTutorialPressed = new MyBool();
	private MyBool passwordTutorialPressed = new MyBool();
	private MyBool variantTutorialPressed = new MyBool();
	private MyBool scorePressed = new MyBool();
	private MyBool backButtonPressed = new MyBool();
	private MyBool refreshButtonPressed = new MyBool();
	private MyBool moreGamesButtonPressed = new MyBool();
	private MyBool rateButtonPressed = new MyBool();
	private MyBool facebookButtonPressed = new MyBool();
	private MyBool optionsButtonPressed = new MyBool();
	
	public string joinMatchText { get; set; }
	public string avaliableRooms { get; set; }
	public string enterPasswordText { get; set; }
	public string acceptText { get; set; }
	public string optionsText { get; set; }
	public string soundText { get; set; }
	public string loadingText { get; set; }
	public string wrongPasswordText { get; set; }
	private string roomCreationSectionTitleText;
	private string createMatchText;
	private string selectVariantText;
	private string selectScoreText;
	private string forcedText;
	private string freeText;
	private string passwordText;
	private string roomNameText;
	private string userText;
	private string connectText;
	private string deckText;
	private string mainMenuText;
	private string variantText;
	private string scoreText;
	private string playersText;
	private string userTutorialText;
	private string connectTutorialText;
	private string connectionErrorText;
	private string joinRoomErrorText;
	private string createMatchTutorialText;
	private string joinMatchTutorialText;
	private string roomNameTutorialText;
	private string roomPasswordTutorialText;
	private string roomVariantTutorialText;
	private string scoreTutorialText;
	private string deckTutorialText;
	/// <summary>
	/// Player name passed to Connect. It is edited in ShowMain and stored by SaveNick.
	/// </summary>
	private string nick;
	/// <summary>
	/// These numbers and the ones below are overwritten in Start with their scaled values. After
	/// Start they hold screen pixels, and a second Start would scale them twice.
	/// </summary>
	private float headerButtonSize = 64;
	private float userLabelBottomMargin = 15;
	private float userNameFieldWidth = 285;
	private float userNameFieldHeight = 64;
	private float connectButtonHeight = 105;
	private int bigButtonFontSize = 65;
	
	private int textFieldSize = 30;
	private int textFieldPadding = 20;
	private float questionSize = 35;
	/// <summary>
	/// Character limit shared by the nick, room name and password fields.
	/// </summary>
	private int maxTextFieldLength = 15;
	private int labelRightMargin = 15;

	private float roomButtonHeight = 50;

	public MyZoneRequestListener zoneRequestListener;
	public MyRoomRequestListener roomRequestListener;
	public MyConnectionListener connectionListener;
	public WarpClient myGame { get; set; }
	private float scrollSpeed = 10;
	/// <summary>
	/// Vertical offset of the room rows inside the list group. It is 0 or negative; 0 puts the
	/// first row at the top.
	/// </summary>
	private float gridYposition = 0;
	private float lockWidth = 20;
	private float lockHeight = 32;
	private float deckHeight = 120;
	private float deckWidth = 120;
	private float deckSelectionWidth = 210;
	private int gridButtonMargin = 10;
	/// <summary>
	/// Filled in Start as fractions of createRoomBodyArea's width: lock 5%, name 35%, and players,
	/// variant and score 20% each, 100% in total. For a 900 px body that gives 45, 315 and 180
	/// each.
	/// </summary>
	private float roomNameWidth;
	private float roomVariantWidth;
	private float roomScoreWidth;
	private float roomPlayersWidth;
	private float completeLockWidth;
	
	private float roomNameTextFieldWidth = 470;
	private float passwordTextFieldWidth = 300;
	/// <summary>
	/// Height of all listed rows, rooms × roomButtonHeight. Swipe scrolling is enabled only when
	/// this exceeds the visible group height.
	/// </summary>
	private float roomGridHeight;
	private BRect viewRoomsWrapperArea;
	private float viewRoomsWrapperOriginalX;
	private Rect viewRoomsBottomArea;
	private Rect viewRoomsTopArea;
	private Rect viewRoomsHeaderArea;
	private Rect viewRoomsGroupArea;
	private Rect topScrollButtonArea;
	private Rect bottomScrollButtonArea;

	/// <summary>
	/// Replaced by a new empty list each time GetMatchedRoomsDone runs, then filled one room at a
	/// time by GetLiveRoomInfoDone.
	/// </summary>
	private List<RoomInfo> rooms = new List<RoomInfo>();

	private LoadingGui loadingGui;
	private LanguageSelectionGui languageSelectionGui;
	private OptionsGui optionsGui;
	private EnterPasswordGui enterPasswordGui;
	
	/// <summary>
	/// Index into deckTextures; it defaults to 1 when nothing is stored.
	/// </summary>
	private int selectedDeck;
	/// <summary>
	/// Multiplier on a finger's vertical movement in pixels when swiping the room list.
	/// </summary>
	private float swipeScrollSpeed = 2;
	public string unityAdsAndroidId;
	public string unityAdsIosId;
	
	private int viewRoomsButtonFontSize = 30;
	private int gridFontSize;
	
	/// <summary>
	/// Guard shared by every PressTextureButton use. A press on any texture button during another's
	/// 0.2 s delay is dropped, with no sound.
	/// </summary>
	private bool isButtonPressed;
	
	// Use this for initialization
	void Start ()
	{
		// Unity Ads is initialised with the Android id; the false argument leaves test mode off.
		Advertisement.Initialize(unityAdsAndroidId, false);

		// Screens 1024 pixels wide or less get quality level 0, the first entry in the project's
		// quality list.
		if (Screen.width <= 1024) {
			QualitySettings.SetQualityLevel(0);
		}
		
		// Every network request in this class goes through this client.
		myGame = AppWarpManager.instance.client;
		
		// Keeps the display awake while the menu waits on the network.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		Application.targetFrameRate = 60;

		loadingGui = GetComponent<LoadingGui>();
		languageSelectionGui = GetComponent<LanguageSelectionGui>();
		optionsGui = GetComponent<OptionsGui>();
		enterPasswordGui = GetComponent<EnterPasswordGui>();
		
		// With no stored language, the Language page is shown first and SetTranslations runs only
		// once SaveLanguage is called. Until then every text field here is null.
		if (!PlayerPrefs.HasKey(preferredLanguageKey))
		{
			currentGuiPage = GuiPage.Language;
		}
		else
		{
			I18n.preferredLanguage = (SystemLanguage) PlayerPrefs.GetInt(preferredLanguageKey);
			SetTranslations();
		}

		selectedDeck = PlayerPrefs.GetInt(selectedDeckKey, 1);

		// From here on the stored numbers are replaced in place by their values after GuiHelper's
		// scaling.
		scrollSpeed = GuiHelper.GetScaledHeight(scrollSpeed);

		float scaledButtonHeight = GuiHelper.GetScaledHeight(28);
		
		questionSize = GuiHelper.GetScaledHeight(questionSize);
		labelRightMargin = (int) GuiHelper.GetScaledHeight(labelRightMargin);
		roomButtonHeight = GuiHelper.GetScaledHeight(roomButtonHeight);
		labelBottomMargin = GuiHelper.GetScaledHeight(10);
		
		// Setting back button values
		backButtonArea = new BRect(GuiHelper.GetAlignedArea(68, 68, ScreenAlignment.Left, GuiHelper.GetScaledWidth(10), 0));
		// Original coordinates are captured once, so In animations always return to the same spot
		// whatever position an earlier animation left.
		backButtonOriginalX = backButtonArea.x;
		
		// Settings header values
		Rect headerSpace = GuiHelper.GetAlignedArea(935, 220, ScreenAlignment.TopRight, 0, scaledButtonHeight);
		// headerSpace is a 935×220 block aligned top-right and lowered by one scaled 28 height.
		// The logo, header buttons, section title and refresh button are all aligned inside it.
		logoArea = GuiHelper.GetAlignedArea(535, 220, ScreenAlignment.Left, headerSpace);
		headerButtonsArea = new BRect(GuiHelper.GetAlignedArea(345, 64, ScreenAlignment.BottomRight, headerSpace));
		headerButtonsOriginalX = headerButtonsArea.x;
		headerButtonSize = GuiHelper.GetScaledHeight(headerButtonSize);
		
		// Setting section title position
		sectionTitleArea = GuiHelper.GetAlignedArea(400, 100, ScreenAlignment.Right, headerSpace);

		// Setting button positions
		butifarrinArea = new BRect(headerSpace.x + GuiHelper.GetScaledHeight(60), headerSpace.y + headerSpace.height + GuiHelper.GetScaledHeight(50),
		                           GuiHelper.GetScaledWidth(190), GuiHelper.GetScaledHeight(390));
		// ButifarrinOutAnimation and ButifarrinInAnimation slide vertically between this y and
		// Screen.height.
		butifarrinOriginalY = butifarrinArea.y;
		
		float rightBodyWidth = GuiHelper.GetScaledWidth(590);
		// The right body is pinned to the header's right edge minus a scaled margin of 40, and it
		// takes butifarrin's top so both start on the same line.
		rightBodyArea = new BRect(new Rect(headerSpace.x + headerSpace.width - rightBodyWidth - GuiHelper.GetScaledHeight(40),
		                     			   butifarrinArea.y, rightBodyWidth, GuiHelper.GetScaledHeight(390)));
		originalRightBodyX = rightBodyArea.x;
		
		userNameFieldHeight = GuiHelper.GetScaledHeight(userNameFieldHeight);
		userNameFieldWidth = GuiHelper.GetScaledWidth(userNameFieldWidth);
		userLabelBottomMargin = GuiHelper.GetScaledHeight(userLabelBottomMargin);
		connectButtonHeight = GuiHelper.GetScaledHeight(connectButtonHeight);
		mediumButtonWidth = GuiHelper.GetScaledWidth(500);
		mediumButtonHeight = GuiHelper.GetScaledHeight(78);
		deckWidth = GuiHelper.GetScaledWidth(deckWidth);
		deckHeight = GuiHelper.GetScaledHeight(deckHeight);
		deckSelectionWidth = GuiHelper.GetScaledWidth(deckSelectionWidth);

		float bodyWidth = GuiHelper.GetScaledWidth(900);
		// Centred horizontally: x = Screen.width/2 − width/2. On a 1920-wide screen with a scaled
		// width of 900 that gives 960 − 450 = 510.
		createRoomBodyArea = new BRect(new Rect(Screen.width * .5f - bodyWidth * .5f, headerSpace.y + headerSpace.height
		                                        , bodyWidth, GuiHelper.GetScaledHeight(500)));
		createRoomBodyOriginalX = createRoomBodyArea.x;
		
		roomNameTextAndPasswordFieldHeight = GuiHelper.GetScaledHeight(64);
		roomNameTextFieldWidth = GuiHelper.GetScaledWidth(roomNameTextFieldWidth);
		passwordTextFieldWidth = GuiHelper.GetScaledWidth(passwordTextFieldWidth);

		variantAndScoreButtonHeight = GuiHelper.GetScaledHeight(76);
		variantButtonWidth = GuiHelper.GetScaledWidth(160);
		scoreButtonWidth = GuiHelper.GetScaledWidth(92);
		
		// Reserves 5% of the body width as the lock icon column in the room list.
		completeLockWidth = createRoomBodyArea.width * .05f;

		// 4:3 screens get a smaller lock icon than other aspect ratios.
		if (GuiHelper.nativeAspectRatio == AspectRatio.fourThree) {
			lockWidth = GuiHelper.GetScaledWidth(15);
			lockHeight = GuiHelper.GetScaledHeight(24);
		} else {
			lockWidth = GuiHelper.GetScaledWidth(20);
			lockHeight = GuiHelper.GetScaledHeight(32);
		}
		roomNameWidth = createRoomBodyArea.width * .35f;
		roomScoreWidth = roomVariantWidth = roomPlayersWidth = createRoomBodyArea.width * .2f;
		
		float viewRoomsWrapperWidth = GuiHelper.GetScaledWidth(860);
		// The room list wrapper is right-aligned with the header buttons and starts a scaled 20
		// below the create room body's top.
		viewRoomsWrapperArea = new BRect(new Rect(headerButtonsArea.x + headerButtonsArea.width - viewRoomsWrapperWidth,
		                                              createRoomBodyArea.y + GuiHelper.GetScaledHeight(20), viewRoomsWrapperWidth, GuiHelper.GetScaledHeight(440)));
		viewRoomsWrapperOriginalX = viewRoomsWrapperArea.x;
		// The wrapper is split vertically into a header (60), a top strip (40), the scrolling
		// group (300) and a bottom strip (40). Each starts where the previous ends, in the
		// wrapper's own coordinates.
		viewRoomsHeaderArea = new Rect(0, 0, viewRoomsWrapperWidth, GuiHelper.GetScaledHeight(60));
		viewRoomsTopArea = new Rect(0, viewRoomsHeaderArea.y + viewRoomsHeaderArea.height, viewRoomsWrapperWidth, GuiHelper.GetScaledHeight(40));
		
		viewRoomsGroupArea = new Rect(0, viewRoomsTopArea.y + viewRoomsTopArea.height, viewRoomsWrapperWidth, GuiHelper.GetScaledHeight(300));
		viewRoomsBottomArea = new Rect(0, viewRoomsGroupArea.y + viewRoomsGroupArea.height, viewRoomsWrapperWidth, GuiHelper.GetScaledHeight(40));
		
		// Setting scroll areas
		topScrollButtonArea = GuiHelper.GetAlignedArea(45, 23, ScreenAlignment.Center, viewRoomsTopArea);
		bottomScrollButtonArea = GuiHelper.GetAlignedArea(45, 23, ScreenAlignment.Center, viewRoomsBottomArea);
		
		// Setting refresh button
		refreshButtonArea = new BRect(GuiHelper.GetAlignedArea(60, 60, ScreenAlignment.Bottom, headerSpace));
		refreshButtonOriginalX = refreshButtonArea.x;
		
        // Setting font sizes
		bigButtonFontSize = (int) GuiHelper.GetScaledHeight(bigButtonFontSize);
		bigFontSize = (int) GuiHelper.GetScaledHeight(45);
		textFieldSize = (int) GuiHelper.GetScaledHeight(textFieldSize);
		textFieldPadding = (int) GuiHelper.GetScaledHeight(textFieldPadding);
		gridButtonMargin = (int) GuiHelper.GetScaledHeight(gridButtonMargin);
		sectionTitleFontSize = (int) GuiHelper.GetScaledHeight(60);
		labelFontSize = (int) GuiHelper.GetScaledHeight(40);
		gridFontSize = (int) GuiHelper.GetScaledHeight(35);
		mediumButtonFontSize = (int) GuiHelper.GetScaledHeight(50);
		viewRoomsButtonFontSize = (int) GuiHelper.GetScaledHeight(viewRoomsButtonFontSize);
		
		// With no stored values, the defaults are the first variant, the first score, a default
		// room name and "Player".
		preferredVariant = PlayerPrefs.GetInt(preferredVariantKey, 0);
		preferredScore = PlayerPrefs.GetInt(preferredScoreKey, 0);
		roomName = PlayerPrefs.GetString(roomNameKey, "Sala buticat");
		nick = PlayerPrefs.GetString(nickKey, "Player");
	}

	/// <summary>
	/// Called from the language page. It stores the enum as an int, the form Start reads back, then
	/// fills the texts.
	/// </summary>
	public void SaveLanguage(SystemLanguage language)
	{
		I18n.preferredLanguage = language;
		PlayerPrefs.SetInt(preferredLanguageKey, (int) I18n.preferredLanguage);
		SetTranslations();
	}

	/// <summary>
	/// Fills every displayed string through I18n.T, looked up by its source text. It then rebuilds
	/// variantStrings in the order free, forced, so indexes 0 and 1 match the variant grid and room
	/// properties.
	/// </summary>
	private void SetTranslations()
	{
		connectText = I18n.T("Connecta't");
		joinMatchText = I18n.T("Uneix-te a una sala");
		createMatchText = I18n.T("Crea una sala");
		selectVariantText = I18n.T("Variant de joc") + ":";
		selectScoreText = I18n.T("Objectiu de puntuació") + ":";
		forcedText = I18n.T("Obligada");
		freeText = I18n.T("Lliure");
		passwordText = I18n.T("Contrasenya") + ":";
		roomNameText = I18n.T("Nom de la sala");
		userText = I18n.T("Usuari") + ":";
		deckText = I18n.T("Tria baralla") + ":";
		roomCreationSectionTitleText = I18n.T("Creació de sala");
		mainMenuText = I18n.T("Menú principal");
		avaliableRooms = I18n.T("Sales disponibles");
		variantText = I18n.T("Variant");
		playersText = I18n.T("Jugadors");
		scoreText = I18n.T("Punts");
		userTutorialText = I18n.T("Escriu el teu nom d’usuari. Aquest nom és el que veuran els altres jugadors durant la partida i a les sales d’espera.");
		enterPasswordText = I18n.T("Introdueix la clau") + ":";
		acceptText = I18n.T("Acceptar");
		optionsText = I18n.T("Opcions");
		soundText = I18n.T("So") + ":";
		loadingText = I18n.T("Carregant...");
		connectionErrorText = I18n.T("Error de connexió. És possible que aquest nom d'usuari ja estigui en ús. Si us plau, tria'n un altre i torna-ho a intentar.");
		joinRoomErrorText = I18n.T("No has pogut unir-te a la sala, és possible que aquesta estigui plena. Si us plau, tria'n una altra.");
		wrongPasswordText = I18n.T("La clau introduïda és incorrecta. Torna-ho a provar o demana-la al creador de la sala. ");
		connectTutorialText = I18n.T("Connecta’t al servidor de ButiCat per a poder jugar partides en línia amb altres usuaris.");
		createMatchTutorialText = I18n.T("Crea una sala d’espera perquè altres jugadors puguin entrar-hi i començar una partida. Les sales poden ser públiques, i qualsevol jugador hi pot entrar, o bé privades, per a poder gaudir d’un joc entre amics.");
		joinMatchTutorialText = I18n.T("Accedeix a la sala disponible que desitgis per a poder unir-te al grup i començar una partida. Les condicions de joc les ha definit el creador de la sala.");
		roomNameTutorialText = I18n.T("Aquest nom és el que veuran els jugadors a la llista de sales disponibles.");
		roomPasswordTutorialText = I18n.T("De forma opcional, pots establir una contrasenya i facilitar-la als teus amics per a poder jugar una partida privada. Només podran accedir a la sala els usuaris que introdueixin aquesta clau de pas.");
		roomVariantTutorialText = I18n.T("Escull la variant de joc amb la qual vols jugar. A la variant lliure no s'obliga a tirar la carta més baixa si no pots matar, mentre que l'obligada et força a tirar-la.");
		scoreTutorialText = I18n.T("Escull la puntuació a obtenir per a poder guanyar la partida.");
		deckTutorialText = I18n.T("Selecciona la baralla amb la que vols jugar la partida, espanyola o catalana. L'equivalència entre baralles és la següent: Bastos=Gralles Espases=Roses Oros=Barretines Copes=Porrons.");

		variantStrings = new string[] {freeText, forcedText};
	}

	/// <summary>
	/// Runs for each GUI event. The skin values are set again at the top of every pass because the
	/// page methods change the shared label and button styles (font size, alignment) while drawing.
	/// </summary>
	void OnGUI ()
	{
		GUI.skin = mySkin;
		GUI.skin.label.margin.right = labelRightMargin;
		GUI.skin.textField.fontSize = textFieldSize;
		GUI.skin.button.fontSize = mediumButtonFontSize;
		GUI.skin.textField.padding = new RectOffset(textFieldPadding, textFieldPadding, 0, 0); 
		// This right margin is what the grid width formulas add back: two columns need one margin,
		// four need three.
		GUI.skin.GetStyle("Grid").margin = new RectOffset(0, gridButtonMargin, 0, 0);
		GUI.skin.GetStyle("Grid").fontSize = gridFontSize;

		// The Language, Loading, EnterPassword and Options pages are drawn by sibling components;
		// the other pages are drawn by this class.
		switch (currentGuiPage) 
		{
		case GuiPage.Language:
			languageSelectionGui.ShowGui();
			break;
		case GuiPage.Main:
			ShowMain();
			break;	
		case GuiPage.MainMenu: 
			ShowMainMenu();
			break;
		case GuiPage.Loading:
			loadingGui.ShowGui();
			break;
		case GuiPage.ViewRooms: 
			ShowViewRoomsGui();
			break;
		case GuiPage.CreateMatch: 
			ShowCreateMatchGui();
			break;
		case GuiPage.EnterPassword:
			enterPasswordGui.ShowGui();
			break;
		case GuiPage.Options:
			optionsGui.ShowGui();
			break;
		}
	}

	/// <summary>
	/// Stores the deck choice. It is called only when leaving the main menu to join or create a
	/// room.
	/// </summary>
	private void SaveDeck ()
	{
		PlayerPrefs.SetInt(selectedDeckKey, selectedDeck);
	}

	public void ShowLogo()
	{
		GUI.DrawTexture(logoArea, logoTexture);		
	}

	public void ShowHeader()
	{
		ShowLogo();
		ShowHeaderButtons();
	}

	/// <summary>
	/// The group offsets its contents by headerButtonsArea's position, so sliding that BRect moves
	/// all four buttons together. The "label" style draws the textures with no button frame.
	/// </summary>
	public void ShowHeaderButtons()
	{
		GUI.BeginGroup(headerButtonsArea.rect);
		GUILayout.BeginArea(new Rect(0, 0, headerButtonsArea.width, headerButtonsArea.height));
		GUILayout.BeginHorizontal();
		
		// Each header button shows its alternate texture during the press delay and runs its
		// action only after that delay.
		if (GUILayout.Button(facebookButtonPressed.Value ? facebookAlternateTexture : facebookTexture, "label",
		                     GUILayout.Height(headerButtonSize), GUILayout.Width(headerButtonSize)))
		{			
			StartCoroutine (PressTextureButton(facebookButtonPressed, confirmSound, () =>
			                                   { Application.OpenURL("https://social.example/pages/studio-page"); }));
		}
		
		GUILayout.FlexibleSpace();
		
		if (GUILayout.Button(rateButtonPressed.Value ? rateAlternateTexture : rateTexture, "label",
		                     GUILayout.Height(headerButtonSize), GUILayout.Width(headerButtonSize)))
		{
			StartCoroutine (PressTextureButton(rateButtonPressed, confirmSound, () =>
			                                   { Application.OpenURL("market://details?id=com.example.cardgame"); }));
		}
		
		GUILayout.FlexibleSpace();
		
		if (GUILayout.Button(moreGamesButtonPressed.Value ? moreGamesAlternateTexture : moreGamesTexture, "label",
		                     GUILayout.Height(headerButtonSize), GUILayout.Width(headerButtonSize)))
		{
			StartCoroutine (PressTextureButton(moreGamesButtonPressed, confirmSound, () =>
			                                   { UniversalChartboostManager.instance.ShowMoreApps("MainScreen"); }));
		}
		
		GUILayout.FlexibleSpace();
		
		// The options button does nothing while the Options page is already shown.
		if (GUILayout.Button(optionsButtonPressed.Value ? optionsAlternateTexture : optionsTexture, "label",
		                     GUILayout.Height(headerButtonSize), GUILayout.Width(headerButtonSize)) && currentGuiPage != GuiPage.Options)
		{
			StartCoroutine (PressTextureButton(optionsButtonPressed, confirmSound, () =>
			                                   { optionsGui.previousGuiPage = currentGuiPage; }));		
		}
		
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		GUI.EndGroup();
	}

	public void ShowButifarrin()
	{
		GUI.DrawTexture(butifarrinArea.rect, butifarrinTexture);
	}

	/// <summary>
	/// Start page with the nick field and Connect. Connect saves the nick before FromMainToMainMenu
	/// moves to Loading and connects with it.
	/// </summary>
	void ShowMain ()
	{
		ShowHeader();
		ShowButifarrin();
		GUI.BeginGroup(rightBodyArea.rect);
		GUILayout.BeginArea(new Rect(0, 0, rightBodyArea.width, rightBodyArea.height));

		GUILayout.FlexibleSpace();

		GUI.skin.label.fontSize = bigFontSize;
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(userText);
		ShowTutorialButton(userTutorialPressed, userTutorialText);
		GUILayout.FlexibleSpace();	
		GUILayout.EndHorizontal();
		GUILayout.Space(userLabelBottomMargin);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// TextField returns the edited text on each pass, and assigning it back is what keeps the
		// edit.
		nick = GUILayout.TextField(nick, maxTextFieldLength, GUILayout.Height(userNameFieldHeight),
		                           GUILayout.Width(userNameFieldWidth));
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// Big font for Connect only; OnGUI sets the medium size again on the next pass.
		GUI.skin.button.fontSize = bigButtonFontSize;
		if (GUILayout.Button(connectText, GUILayout.Height(connectButtonHeight), GUILayout.Width(mediumButtonWidth)))
		{
			audio.PlayOneShot(confirmSound);
			SaveNick();
			StartCoroutine(FromMainToMainMenu());
		}
		GUILayout.FlexibleSpace();
		
		ShowTutorialButton(connectTutorialPressed, connectTutorialText);
		
		GUILayout.FlexibleSpace();	
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
			
		GUILayout.EndArea();		
		GUI.EndGroup();
	}

	/// <summary>
	/// Draws with the fading titleColor, then sets GUI.color back to white so later controls are
	/// opaque. The label alignment and font size stay changed for the rest of the pass.
	/// </summary>
	public void ShowSectionTitle(string text)
	{
		GUI.color = titleColor;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.fontSize = sectionTitleFontSize;
		GUI.Label(sectionTitleArea, text);
		GUI.color = Color.white;
	}

	/// <summary>
	/// Back disconnects and returns to Main. The deck grid writes selectedDeck straight away, but
	/// it is saved only when a join or create transition starts.
	/// </summary>
	void ShowMainMenu ()
	{
		ShowHeader();
		ShowButifarrin();
		ShowSectionTitle(mainMenuText);
		ShowBackButton(() => StartCoroutine(FromMainMenuToMain()));
		
		GUI.skin.label.fontSize = labelFontSize;
		GUILayout.BeginArea(rightBodyArea.rect);
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(joinMatchText, GUILayout.Height(mediumButtonHeight), GUILayout.Width(mediumButtonWidth)))
		{
			StartCoroutine (FromMainMenuToViewRooms());
		}
		GUILayout.FlexibleSpace();
		
		ShowTutorialButton(joinMatchTutorialPressed, joinMatchTutorialText);
		
		GUILayout.FlexibleSpace();	
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
			
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();
		
		if (GUILayout.Button(createMatchText, GUILayout.Height(mediumButtonHeight), GUILayout.Width(mediumButtonWidth)))
		{
			StartCoroutine (FromMainMenuToCreateMatch());
		}
		
		GUILayout.FlexibleSpace();
		
		ShowTutorialButton(createMatchTutorialPressed, createMatchTutorialText);
		
		GUILayout.FlexibleSpace();	
		
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();

		GUILayout.FlexibleSpace();
		
		GUILayout.Label(deckText, GUILayout.Width(deckSelectionWidth), GUILayout.Height(deckHeight));
		
		GUILayout.FlexibleSpace();
		
		// Two columns of deck textures. The width is two decks plus the one grid margin between
		// them.
		int newSelectedDeck = GUILayout.SelectionGrid(selectedDeck, deckTextures, 2, "grid",
		                                              GUILayout.Height(deckHeight), GUILayout.Width(deckWidth * 2 + gridButtonMargin));
		if (newSelectedDeck != selectedDeck)
		{
			audio.PlayOneShot(switchSound);
			selectedDeck = newSelectedDeck;
		}
		
		GUILayout.FlexibleSpace();
		
		ShowTutorialButton(deckTutorialPressed, deckTutorialText);

		GUILayout.FlexibleSpace();

		GUILayout.EndHorizontal();

		GUILayout.FlexibleSpace();

		GUILayout.EndArea();
	}

	/// <summary>
	/// Room creation form: name, password, variant and score. Accept passes them to
	/// FromCreateMatchToMatch.
	/// </summary>
	void ShowCreateMatchGui ()
	{
		ShowHeader();
		ShowSectionTitle(roomCreationSectionTitleText);
		ShowBackButton(() => StartCoroutine(FromCreateMatchToMainMenu()));
		
		GUI.skin.label.fontSize = labelFontSize;
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.BeginGroup(createRoomBodyArea.rect);
		GUILayout.BeginArea(new Rect(0, 0, createRoomBodyArea.width, createRoomBodyArea.height));
		
		GUILayout.FlexibleSpace();

		GUILayout.BeginHorizontal();

		GUILayout.FlexibleSpace();
		
		GUILayout.BeginVertical();

		GUILayout.BeginHorizontal();
		GUILayout.Label(roomNameText + ":");
		ShowTutorialButton(roomNameTutorialPressed, roomNameTutorialText);
		GUILayout.EndHorizontal();
		GUILayout.Space(labelBottomMargin);
		// Room name and password fields are capped at maxTextFieldLength characters.
		roomName = GUILayout.TextField(roomName, maxTextFieldLength,
		                               GUILayout.Height(roomNameTextAndPasswordFieldHeight),
		                               GUILayout.Width(roomNameTextFieldWidth));
		
		GUILayout.EndVertical();

		GUILayout.FlexibleSpace();
		
		GUILayout.BeginVertical();

		GUILayout.BeginHorizontal();
		GUILayout.Label(passwordText);
		ShowTutorialButton(passwordTutorialPressed, roomPasswordTutorialText);
		GUILayout.EndHorizontal();
		GUILayout.Space(labelBottomMargin);
		password = GUILayout.PasswordField(password, '*', maxTextFieldLength,
		                                   GUILayout.Height(roomNameTextAndPasswordFieldHeight),
		                                   GUILayout.Width(passwordTextFieldWidth));
		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();

		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();

		GUILayout.BeginHorizontal();
		GUILayout.Label(selectVariantText);
		ShowTutorialButton(variantTutorialPressed, roomVariantTutorialText);
		GUILayout.EndHorizontal();
		GUILayout.Space(labelBottomMargin);
		// Index 0 is the free variant and 1 the forced one, matching variantStrings.
		int newPreferredVariant = GUILayout.SelectionGrid(preferredVariant, variantStrings, 2, "grid", GUILayout.Height(variantAndScoreButtonHeight)
		                                              , GUILayout.Width(variantButtonWidth * 2 + gridButtonMargin));

		if (newPreferredVariant != preferredVariant)
		{
			preferredVariant = newPreferredVariant;
			audio.PlayOneShot(switchSound);
		}

		GUILayout.EndVertical();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginVertical();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label(selectScoreText);
		ShowTutorialButton(scorePressed, scoreTutorialText);
		GUILayout.EndHorizontal();
		GUILayout.Space(labelBottomMargin);
		// Four score buttons and three margins between them. With a scaled width of 92 and a
		// margin of 10: 4 × 92 + 3 × 10 = 398.
		int newPreferredScore = GUILayout.SelectionGrid(preferredScore, scoreStrings, 4, "grid", GUILayout.Height(variantAndScoreButtonHeight)
		                                                , GUILayout.Width(scoreButtonWidth * 4 + gridButtonMargin * 3));
		
		if (newPreferredScore != preferredScore)
		{
			preferredScore = newPreferredScore;
			audio.PlayOneShot(switchSound);
		}
		
		GUILayout.EndVertical();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();

		GUILayout.FlexibleSpace();

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUI.skin.button.fontSize = bigButtonFontSize;
		// Accept saves the choices and sends CreateRoom through FromCreateMatchToMatch.
		if (GUILayout.Button(acceptText, GUILayout.Height(connectButtonHeight), GUILayout.Width(mediumButtonWidth)))
		{				
			StartCoroutine(FromCreateMatchToMatch());
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndArea();
		GUI.EndGroup();
	}

	/// <summary>
	/// Room list page. It draws a fixed header row, a clipped scrolling group of room rows, and
	/// arrows that appear only when scrolling in that direction is possible.
	/// </summary>
	void ShowViewRoomsGui ()
	{
		ShowHeader();
		ShowSectionTitle(avaliableRooms);
		ShowBackButton(() => StartCoroutine(FromViewRoomsToMainMenu()));
		// Refresh fades the rows out first. FadeOutRooms then asks for the list again, and
		// GetMatchedRoomsDone fades the new rows back in.
		if (GUI.Button(refreshButtonArea.rect, refreshButtonPressed.Value ? refreshAlternateTexture
		                                                                  : refreshTexture, "label"))
		{
			StartCoroutine (PressTextureButton(refreshButtonPressed, refreshSound, () =>
			                                   { StartCoroutine(FadeOutRooms()); }));
		}

		GUI.skin.label.fontSize = gridFontSize;
		// Label text is black only inside the list; it is set back to white at the end of this
		// method.
		GUI.skin.label.normal.textColor = Color.black;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		
		GUI.BeginGroup(viewRoomsWrapperArea.rect);
		GUI.Label(viewRoomsHeaderArea, string.Empty, "Grid Header");
		// Header columns are placed left to right, each starting where the previous one ends: lock
		// plus name, then players, variant and score.
		Rect nameArea = new Rect(viewRoomsHeaderArea.x, viewRoomsHeaderArea.y, completeLockWidth + roomNameWidth, viewRoomsHeaderArea.height);
		GUI.Label(nameArea, roomNameText);
		Rect playersArea = new Rect(nameArea.x + nameArea.width, viewRoomsHeaderArea.y, roomPlayersWidth, viewRoomsHeaderArea.height);
		GUI.Label(playersArea, playersText);
		Rect variantArea = new Rect(playersArea.x + playersArea.width, viewRoomsHeaderArea.y, roomVariantWidth, viewRoomsHeaderArea.height);
		GUI.Label(variantArea, variantText);
		Rect scoreArea = new Rect(variantArea.x + variantArea.width, viewRoomsHeaderArea.y, roomScoreWidth, viewRoomsHeaderArea.height);
		GUI.Label(scoreArea, scoreText);

		GUI.Label(viewRoomsTopArea, string.Empty, "Grey Button");
		
		GUI.Label(viewRoomsGroupArea, string.Empty, "Dark Grey Button");
		// The up arrow exists only while rows are scrolled up (offset below 0). RepeatButton
		// returns true on each pass while held, so each such pass moves the rows scrollSpeed
		// pixels.
		if (gridYposition < 0 && GUI.RepeatButton(topScrollButtonArea, scrollUpTexture, "label"))
		{
			gridYposition += scrollSpeed;		
		}
		
		// The inner group clips rows scrolled outside the visible part of the list.
		if (rooms.Count > 0)
		{
			GUI.BeginGroup(viewRoomsGroupArea);
			GUI.color = roomsColor;
			
			for (var entry=0; entry < rooms.Count; entry++)
			{
				RoomInfo roomInfo = rooms[entry];
				// Row y = offset + index × row height. With offset −100 and height 50, row 3 draws
				// at 50.
				float yPosition = gridYposition + entry*roomButtonHeight;
				Rect roomArea = new Rect(0, yPosition, viewRoomsGroupArea.width, roomButtonHeight);
				// Each row is an empty button with labels drawn over it. Odd rows use the dark
				// style and even rows the grey one, giving stripes.
				if (GUI.Button(roomArea, string.Empty, entry % 2 != 0 ? "Dark Grey Button" : "Grey Button"))
				{
					audio.PlayOneShot(confirmSound);
					// Open rooms are joined at once and the page stays as it is until the JoinRoom
					// callback. Protected rooms are handed to the password page.
					if (roomInfo.password == string.Empty) {
						myGame.JoinRoom(roomInfo.id);
					} else {
						enterPasswordGui.selectedRoomWithPassword = roomInfo;
						StartCoroutine(FromViewRoomsToPassword());
					}
				}

				Rect lockArea = new Rect(0, roomArea.y, completeLockWidth, roomButtonHeight);
				Rect relativeArea = GuiHelper.GetAlignedArea(lockWidth, lockHeight, ScreenAlignment.Center, lockArea);
				
				if (roomInfo.password != string.Empty)
				{
					GUI.DrawTexture(relativeArea, lockTexture);
				}

				Rect nameLabelArea = new Rect(lockArea.x + lockArea.width, roomArea.y, roomNameWidth, roomButtonHeight);
				GUI.Label(nameLabelArea, roomInfo.name);
				Rect playersLabelArea = new Rect(nameLabelArea.x + nameLabelArea.width, roomArea.y, roomPlayersWidth, roomButtonHeight);
				GUI.Label(playersLabelArea, roomInfo.players.ToString());
				Rect variantLabelArea = new Rect(playersLabelArea.x + playersLabelArea.width, roomArea.y, roomVariantWidth, roomButtonHeight);
				GUI.Label(variantLabelArea, roomInfo.variant);
				Rect scoreLabelArea = new Rect(variantLabelArea.x + variantLabelArea.width, roomArea.y, roomScoreWidth, roomButtonHeight);
				GUI.Label(scoreLabelArea, roomInfo.score);
			}
			
			GUI.color = Color.white;
			GUI.EndGroup();
		}
		
		GUI.Label(viewRoomsBottomArea, string.Empty, "Grid Bottom");
		// The down arrow shows only while the last row is below the visible area, that is, offset
		// > −(grid height − group height). With 10 rows of 50 and a 300 group, the lowest offset
		// is −200.
		if (gridYposition > -roomGridHeight + viewRoomsGroupArea.height && GUI.RepeatButton(bottomScrollButtonArea, scrollDownTexture, "label"))
		{
			gridYposition -= scrollSpeed;		
		}
		
		GUI.EndGroup();
		GUI.skin.label.normal.textColor = Color.white;
	}

	private void SaveNick ()
	{
		PlayerPrefs.SetString(nickKey, nick);
	}

	/// <summary>
	/// Called by FromCreateMatchToMatch before it fills in the default room name, so an empty name
	/// is stored as empty; the password is not stored.
	/// </summary>
	private void SavePreferences ()
	{
		PlayerPrefs.SetInt(preferredScoreKey, preferredScore);
		PlayerPrefs.SetInt(preferredVariantKey, preferredVariant);
		PlayerPrefs.SetString(roomNameKey, roomName);
	}
	
	/// <summary>
	/// Three jobs each frame: touch scrolling of the room list, draining executeOnMainThread, and
	/// quitting on Escape.
	/// </summary>
	void Update () 
	{
		// Swipes scroll only on the ViewRooms page, with exactly one finger down, and only when
		// the rows are taller than the visible group.
		if (currentGuiPage == GuiPage.ViewRooms && roomGridHeight > viewRoomsGroupArea.height && Input.touchCount == 1)
		{
			Touch touch = Input.GetTouch(0);
			
			if (touch.phase == TouchPhase.Moved)
			{
				// Touch y counts up from the screen bottom while GUI y counts down from the top,
				// so y is flipped before the hit test.
				if (viewRoomsWrapperArea.rect.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
				{
					gridYposition -= touch.deltaPosition.y * swipeScrollSpeed;
					// Clamped to [−(grid height − group height), 0], the same range in which the
					// arrow buttons appear.
					gridYposition = Mathf.Clamp(gridYposition, -roomGridHeight + viewRoomsGroupArea.height, 0);
				}
			}
		}

		// Queued actions run until the queue is empty, including any that a running action
		// enqueues.
		while (executeOnMainThread.Count > 0)
		{
			executeOnMainThread.Dequeue()();
		}

		// Unity also reports the Android back button as Escape, so back quits the app from any
		// page.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	/// <summary>
	/// Connect reply. Success moves to the main menu and shows an interstitial ad. Failure shows
	/// the error popup and slides back to Main so another nick can be tried.
	/// </summary>
	public void ConnectDone(ConnectEvent eventObj)
	{
		if (eventObj.getResult() == WarpResponseResultCode.SUCCESS)
		{
			StartCoroutine(FromLoadingToMainMenu());
			Debug.Log("connection success");
			UniversalChartboostManager.instance.ShowInterstitial("MainScreen");		
		}
		else
		{
			InstantiateTutorial(connectionErrorText, true);
			StartCoroutine(FromLoadingToMain());
			Debug.Log("connection error: " + eventObj.getResult());
		}
	}
	
	/// <summary>
	/// Disconnect reply. Success snaps back to Main without animation; failure queues the main menu
	/// transition for Update to start.
	/// </summary>
	public void DisconnectDone(ConnectEvent eventObj)
	{
		if (eventObj.getResult() == WarpResponseResultCode.SUCCESS)
		{
			LoadMainWithoutCorroutine();
			Debug.Log("disconnection success");
		}
		else
		{
			executeOnMainThread.Enqueue(() => StartCoroutine(FromLoadingToMainMenu()));
			Debug.Log("desconnection error: " + eventObj.getResult());
		}		
	}

	/// <summary>
	/// Puts the right body and header buttons back at their original x, undoing the Out animations
	/// FromMainMenuToMain ran, and shows Main.
	/// </summary>
	private void LoadMainWithoutCorroutine()
	{
		currentGuiPage = GuiPage.Main;
		rightBodyArea.x = originalRightBodyX;
		headerButtonsArea.x = headerButtonsOriginalX;
	}

	/// <summary>
	/// Create room reply. On success the creator joins its own room, which continues through
	/// JoinRoom and SubscribeRoomDone to the game scene. On failure it returns to the main menu.
	/// </summary>
	private void RoomCreated(RoomEvent eventObj)
	{
		if (eventObj.getResult() == WarpResponseResultCode.SUCCESS)
		{
			Debug.Log("Room " + eventObj.getData().getId() + " created");
			myGame.JoinRoom(eventObj.getData().getId());
		}
		else
		{
			Debug.Log(eventObj.getResult());
			StartCoroutine(FromLoadingToMainMenu());
		}
	}
	
	/// <summary>
	/// Reply to GetRoomsInRange. The list is cleared and one live info request is sent per room.
	/// Rows arrive later through GetLiveRoomInfoDone, so roomGridHeight set here is 0 and grows
	/// with each reply.
	/// </summary>
	private void GetMatchedRoomsDone(MatchedRoomsEvent eventObj)
	{
		Debug.Log("Obtained all matched rooms");
		rooms = new List<RoomInfo>();
		foreach(RoomData roomData in eventObj.getRoomsData())
		{
			myGame.GetLiveRoomInfo(roomData.getId());
		}

		roomGridHeight = rooms.Count * roomButtonHeight;
		gridYposition = 0;

		// Coming from Loading, the list page slides in; after a refresh, the faded rows fade back
		// in.
		if (currentGuiPage == GuiPage.Loading)
		{
			StartCoroutine(FromLoadingToViewRooms());
		}
		else
		{
			StartCoroutine(FadeInRooms());
		}
	}
	
	/// <summary>
	/// Fades the rows to transparent, then requests the list again; the reply arrives in
	/// GetMatchedRoomsDone.
	/// </summary>
	private IEnumerator FadeOutRooms ()
	{
		while (roomsColor.a > 0)
		{
			roomsColor.a -= Time.deltaTime * animationSpeed;
			yield return null;
		}

		myGame.GetRoomsInRange(1, 3);
	}

	/// <summary>
	/// Raises the rows' alpha back to 1 over about a quarter second at animationSpeed 4.
	/// </summary>
	private IEnumerator FadeInRooms ()
	{
		while (roomsColor.a < 1)
		{
			roomsColor.a += Time.deltaTime * animationSpeed;
			yield return null;
		}
	}

	/// <summary>
	/// Join reply. Success subscribes to the room. Failure shows the error popup and, only when the
	/// page is Loading (password or create flow), slides to the room list.
	/// </summary>
	private void JoinRoom(RoomEvent eventObj)
	{
		if (eventObj.getResult() == WarpResponseResultCode.SUCCESS)
		{
			Debug.Log("Joined to the room");
			myGame.SubscribeRoom(eventObj.getData().getId());
		}
		else
		{
			InstantiateTutorial(joinRoomErrorText, true);
			Debug.Log(eventObj.getResult());
			if (currentGuiPage == GuiPage.Loading)
			{
				StartCoroutine(FromLoadingToViewRooms());
			}
		}
	}

	/// <summary>
	/// On success the room data is passed to MultiPlayerGameManager through a static field and the
	/// game scene is loaded. Failure is only logged.
	/// </summary>
	private void SubscribeRoomDone (RoomEvent eventObj)
	{
		if (eventObj.getResult() == WarpResponseResultCode.SUCCESS)
		{
			Debug.Log("Subscribed to the room");
			MultiPlayerGameManager.roomData = eventObj.getData();
			Application.LoadLevel("MultiPlayerGame");
		}
		else
		{
			Debug.Log(eventObj.getResult());
		}
	}
	
	/// <summary>
	/// One reply per room requested in GetMatchedRoomsDone. Rooms whose match state is InPlay are
	/// skipped, so only waiting rooms are listed.
	/// </summary>
	private void GetLiveRoomInfoDone(LiveRoomInfoEvent eventObj)
	{
		Debug.Log("Obtained room info");
		RoomData roomData = eventObj.getData();
		Dictionary<string, object> properties = eventObj.getProperties();

		// The state is written as the enum value and read back through its string name.
		MatchState matchState = (MatchState) Enum.Parse(typeof(MatchState), properties[matchStateKey].ToString());
		if (matchState == MatchState.InPlay) {
			return;
		}
		
		// Variant and score properties hold indexes; for example a score of "0" shows as "51". The
		// password is trimmed, so the single space set for open rooms becomes empty.
		string variant = variantStrings[int.Parse(properties[preferredVariantKey].ToString())];
		string password = properties[passwordKey].ToString().Trim();
		string score = scoreStrings[int.Parse(properties[preferredScoreKey].ToString())];
		// A null user list counts as 0 players.
		int players = eventObj.getJoinedUsers() == null ? 0 : eventObj.getJoinedUsers().Length;
		
		RoomInfo newRoomInfo = new RoomInfo
		{
			id = roomData.getId(),
			name = roomData.getName(),
			players = players,
			variant = variant,
			password = password,
			score = score
		};
		
		// Each new row adds one roomButtonHeight to the grid height used for scrolling.
		rooms.Add(newRoomInfo);
		roomGridHeight = rooms.Count * roomButtonHeight;
	}
	
	/// <summary>
	/// Unity calls OnEnable before Start, so the three listener fields must already be assigned in
	/// the Inspector.
	/// </summary>
	private void OnEnable()
    {
		zoneRequestListener.roomCreated += new RoomCreatedEventHandler(RoomCreated);
		zoneRequestListener.getMatchedRoomsDone += new GetMatchedRoomsDoneEventHandler(GetMatchedRoomsDone);
		
		roomRequestListener.joinRoomDone += new JoinRoomDoneEventHandler(JoinRoom);
		roomRequestListener.subscribeRoomDone += new SubscribeRoomDoneEventHandler(SubscribeRoomDone);
		roomRequestListener.getLiveRoomInfoDone += new GetLiveRoomInfoDoneEventHandler(GetLiveRoomInfoDone);
		
		connectionListener.connectDone += new ConnectDoneEventHandler(ConnectDone);
		connectionListener.disconnectDone += new DisconnectDoneEventHandler(DisconnectDone);
	}

	/// <summary>
	/// Removing a newly created delegate works because delegates compare equal when they wrap the
	/// same method on the same instance.
	/// </summary>
	void OnDisable()
    {
		zoneRequestListener.roomCreated -= new RoomCreatedEventHandler(RoomCreated);
		zoneRequestListener.getMatchedRoomsDone -= new GetMatchedRoomsDoneEventHandler(GetMatchedRoomsDone);
		
		roomRequestListener.joinRoomDone -= new JoinRoomDoneEventHandler(JoinRoom);
		roomRequestListener.subscribeRoomDone -= new SubscribeRoomDoneEventHandler(SubscribeRoomDone);
		roomRequestListener.getLiveRoomInfoDone -= new GetLiveRoomInfoDoneEventHandler(GetLiveRoomInfoDone);
		
		connectionListener.connectDone -= new ConnectDoneEventHandler(ConnectDone);
		connectionListener.disconnectDone -= new DisconnectDoneEventHandler(DisconnectDone);
	}

	/// <summary>
	/// Question mark button drawn inline in the current layout row. Its sound plays on each click,
	/// and TutorialButtonPressed then opens the popup.
	/// </summary>
	private void ShowTutorialButton(MyBool myBool, string tutorial)
	{
		if (GUILayout.Button(!myBool.Value ? questionTexture : questionTextureHover, "label",
		                     GUILayout.Height(questionSize), GUILayout.Width(questionSize)))
		{
			audio.PlayOneShot(tutorialSound);
			StartCoroutine(TutorialButtonPressed(myBool, tutorial));
		}
	}

	/// <summary>
	/// Shows the hover texture for 0.2 s, then creates the popup. Presses while another is pending
	/// are dropped by isTutorialPressed.
	/// </summary>
	private IEnumerator TutorialButtonPressed(MyBool myBool, string tutorial)
	{
		if (isTutorialPressed) {
			yield break;
		}
		isTutorialPressed = myBool.Value = true;
		yield return new WaitForSeconds(0.2f);
		myBool.Value = false;
		InstantiateTutorial(tutorial);
		isTutorialPressed = false;
	}

	/// <summary>
	/// Each call creates a new popup from the prefab and sets its text; isError marks connection
	/// and join failures.
	/// </summary>
	public void InstantiateTutorial(string tutorial, bool isError = false)
	{
		TutorialGui tutorialGui = (GameObject.Instantiate(tutorialGuiPrefab) as GameObject).GetComponent<TutorialGui>();
		tutorialGui.text = tutorial;
		tutorialGui.isError = isError;
	}

	/// <summary>
	/// Shared press effect for texture buttons: pressed texture and sound, a 0.2 s pause, then the
	/// action, then the normal texture again.
	/// </summary>
	protected IEnumerator PressTextureButton(MyBool myBool, AudioClip sound, Action action)
	{
		if (isButtonPressed) {
			yield break;
		}

		myBool.Value = isButtonPressed = true;
		audio.PlayOneShot(sound);
		yield return new WaitForSeconds(0.2f);
		action();
		myBool.Value = isButtonPressed = false;
	}

	/// <summary>
	/// The back action runs only after the 0.2 s press delay.
	/// </summary>
	public void ShowBackButton(Action action)
	{
		if (GUI.Button(backButtonArea.rect, backButtonPressed.Value ? backButtonPressedTexture : backButtonTexture, "label"))
		{
			StartCoroutine (PressTextureButton(backButtonPressed, backButtonSound, action));
		}
	}

	/// <summary>
	/// Disconnects the client when the application quits.
	/// </summary>
	void OnApplicationQuit()
	{
		myGame.Disconnect();
	}

	/// <summary>
	/// Transitions follow one pattern: start the Out animations together, wait on one, change
	/// currentGuiPage, then start the In animations. All use animationSpeed, so the parallel ones
	/// end at about the same frame. Here the page becomes Loading and Connect runs; ConnectDone
	/// takes over from there.
	/// </summary>
	private IEnumerator FromMainToMainMenu()
	{	
		StartCoroutine(RightBodyAreaOutAnimation());
		yield return StartCoroutine(HeaderButtonsOutAnimation());
		currentGuiPage = GuiPage.Loading;
		myGame.Connect(nick);
	}

	/// <summary>
	/// Started by the password page; the JoinRoom reply continues the flow.
	/// </summary>
	public IEnumerator FromPasswordToJoinRoom(string roomId)
	{
		StartCoroutine(RightBodyAreaOutAnimation());
		yield return StartCoroutine(HeaderButtonsOutAnimation());
		currentGuiPage = GuiPage.Loading;
		myGame.JoinRoom(roomId);
	}

	public IEnumerator FromMainToOptions()
	{
		yield return StartCoroutine(RightBodyAreaOutAnimation());
		currentGuiPage = GuiPage.Options;
		StartCoroutine(RightBodyAreaInAnimation());
		StartCoroutine(SectionTitleInAnimation());
		StartCoroutine(BackButtonInAnimation());
	}

	public IEnumerator FromOptionsToMain()
	{
		StartCoroutine(SectionTitleOutAnimation());
		StartCoroutine(BackButtonOutAnimation());
		yield return StartCoroutine(RightBodyAreaOutAnimation());
		currentGuiPage = GuiPage.Main;
		StartCoroutine(RightBodyAreaInAnimation());
	}

	public IEnumerator FromMainMenuToOptions()
	{
		StartCoroutine(SectionTitleOutAnimation());
		yield return StartCoroutine(RightBodyAreaOutAnimation());		
		currentGuiPage = GuiPage.Options;
		StartCoroutine(RightBodyAreaInAnimation());
		StartCoroutine(SectionTitleInAnimation());
	}

	public IEnumerator FromOptionsToMainMenu()
	{
		StartCoroutine(SectionTitleOutAnimation());
		yield return StartCoroutine(RightBodyAreaOutAnimation());
		currentGuiPage = GuiPage.MainMenu;
		StartCoroutine(RightBodyAreaInAnimation());
		StartCoroutine(SectionTitleInAnimation());
	}

	/// <summary>
	/// The Options page uses the right body and butifarrin areas, so leaving ViewRooms brings
	/// butifarrin back in, and FromOptionsToViewRooms hides it again.
	/// </summary>
	public IEnumerator FromViewRoomsToOptions()
	{
		StartCoroutine(RefreshButtonOutAnimation());
		StartCoroutine(SectionTitleOutAnimation());
		yield return StartCoroutine(ViewRoomsBodyAreaOutAnimation());
		currentGuiPage = GuiPage.Options;
		StartCoroutine(ButifarrinInAnimation());
		StartCoroutine(RightBodyAreaInAnimation());
		StartCoroutine(SectionTitleInAnimation());
	}
	
	public IEnumerator FromOptionsToViewRooms()
	{
		StartCoroutine(SectionTitleOutAnimation());
		StartCoroutine(ButifarrinOutAnimation());
		yield return StartCoroutine(RightBodyAreaOutAnimation());
		currentGuiPage = GuiPage.ViewRooms;
		StartCoroutine(ViewRoomsBodyAreaInAnimation());
		StartCoroutine(RefreshButtonInAnimation());
		StartCoroutine(SectionTitleInAnimation());
	}

	public IEnumerator FromCreateRoomToOptions()
	{
		StartCoroutine(SectionTitleOutAnimation());
		yield return StartCoroutine(CreateRoomBodyOutAnimation());
		currentGuiPage = GuiPage.Options;
		StartCoroutine(ButifarrinInAnimation());
		StartCoroutine(RightBodyAreaInAnimation());
		StartCoroutine(SectionTitleInAnimation());
	}
	
	public IEnumerator FromOptionsToCreateRoom()
	{
		StartCoroutine(SectionTitleOutAnimation());
		StartCoroutine(ButifarrinOutAnimation());
		yield return StartCoroutine(RightBodyAreaOutAnimation());
		currentGuiPage = GuiPage.CreateMatch;
		StartCoroutine(CreateRoomBodyInAnimation());
		StartCoroutine(SectionTitleInAnimation());
	}
	
	public IEnumerator FromPasswordToOptions()
	{
		StartCoroutine(RightBodyAreaOutAnimation());
		yield return StartCoroutine(SectionTitleOutAnimation());
		currentGuiPage = GuiPage.Options;
		StartCoroutine(RightBodyAreaInAnimation());
		StartCoroutine(SectionTitleInAnimation());
	}
	
	public IEnumerator FromOptionsToPassword()
	{
		StartCoroutine(RightBodyAreaOutAnimation());
		yield return StartCoroutine(SectionTitleOutAnimation());
		currentGuiPage = GuiPage.EnterPassword;
		StartCoroutine(RightBodyAreaInAnimation());
		StartCoroutine(SectionTitleInAnimation());
	}

	/// <summary>
	/// The page switches first, then all main menu parts slide or fade in together.
	/// </summary>
	private IEnumerator FromLoadingToMainMenu()
	{
		currentGuiPage = GuiPage.MainMenu;
		StartCoroutine(RightBodyAreaInAnimation());
		StartCoroutine(BackButtonInAnimation());
		StartCoroutine(SectionTitleInAnimation());
		yield return StartCoroutine(HeaderButtonsInAnimation());
	}

	private IEnumerator FromLoadingToMain()
	{
		currentGuiPage = GuiPage.Main;
		StartCoroutine(RightBodyAreaInAnimation());
		yield return StartCoroutine(HeaderButtonsInAnimation());
	}	

	/// <summary>
	/// The page stays on Loading until DisconnectDone answers.
	/// </summary>
	private IEnumerator FromMainMenuToMain()
	{
		StartCoroutine(RightBodyAreaOutAnimation());
		StartCoroutine(BackButtonOutAnimation());
		StartCoroutine(SectionTitleOutAnimation());
		yield return StartCoroutine(HeaderButtonsOutAnimation());
		currentGuiPage = GuiPage.Loading;
		myGame.Disconnect();
	}

	/// <summary>
	/// Saves the deck, then requests the room list; GetMatchedRoomsDone moves on to ViewRooms.
	/// </summary>
	private IEnumerator FromMainMenuToViewRooms()
	{
		audio.PlayOneShot(confirmSound);
		StartCoroutine(RightBodyAreaOutAnimation());
		StartCoroutine(BackButtonOutAnimation());
		StartCoroutine(HeaderButtonsOutAnimation());
		yield return StartCoroutine(SectionTitleOutAnimation());
		SaveDeck();
		currentGuiPage = GuiPage.Loading;
		myGame.GetRoomsInRange(1, 3);
	}
	
	private IEnumerator FromLoadingToViewRooms()
	{
		// Butifarrin slides off first because the room list takes its space.
		yield return StartCoroutine(ButifarrinOutAnimation());
		currentGuiPage = GuiPage.ViewRooms;
		StartCoroutine(ViewRoomsBodyAreaInAnimation());
		StartCoroutine(HeaderButtonsInAnimation());
		StartCoroutine(RefreshButtonInAnimation());
		StartCoroutine(SectionTitleInAnimation());
		StartCoroutine(BackButtonInAnimation());
		yield return null;
	}

	private IEnumerator FromViewRoomsToMainMenu()
	{
		StartCoroutine(RefreshButtonOutAnimation());
		StartCoroutine(SectionTitleOutAnimation());
		yield return StartCoroutine(ViewRoomsBodyAreaOutAnimation());
		currentGuiPage = GuiPage.MainMenu;
		StartCoroutine(SectionTitleInAnimation());
		StartCoroutine(RightBodyAreaInAnimation());
		StartCoroutine(ButifarrinInAnimation());
	}

	/// <summary>
	/// Here the refresh button's Out animation is the one waited on before the page switch.
	/// </summary>
	private IEnumerator FromViewRoomsToPassword()
	{
		StartCoroutine(ViewRoomsBodyAreaOutAnimation());
		StartCoroutine(SectionTitleOutAnimation());
		yield return StartCoroutine(RefreshButtonOutAnimation());
		currentGuiPage = GuiPage.EnterPassword;
		StartCoroutine(SectionTitleInAnimation());
		StartCoroutine(ButifarrinInAnimation());
		StartCoroutine(RightBodyAreaInAnimation());
	}	

	public IEnumerator FromPasswordToViewRooms()
	{
		StartCoroutine(SectionTitleOutAnimation());
		StartCoroutine(ButifarrinOutAnimation());
		yield return StartCoroutine(RightBodyAreaOutAnimation());
		currentGuiPage = GuiPage.ViewRooms;
		StartCoroutine(ViewRoomsBodyAreaInAnimation());
		StartCoroutine(SectionTitleInAnimation());
		StartCoroutine(RefreshButtonInAnimation());
	}

	private IEnumerator FromMainMenuToCreateMatch()
	{
		SaveDeck();
		audio.PlayOneShot(confirmSound);
		StartCoroutine(ButifarrinOutAnimation());
		StartCoroutine(SectionTitleOutAnimation());
		yield return StartCoroutine(RightBodyAreaOutAnimation());
		currentGuiPage = GuiPage.CreateMatch;
		StartCoroutine(CreateRoomBodyInAnimation());
		StartCoroutine(SectionTitleInAnimation());
	}
	
	private IEnumerator FromCreateMatchToMainMenu()
	{
		StartCoroutine(SectionTitleOutAnimation());
		yield return StartCoroutine(CreateRoomBodyOutAnimation());
		currentGuiPage = GuiPage.MainMenu;
		StartCoroutine(ButifarrinInAnimation());
		StartCoroutine(RightBodyAreaInAnimation());
		StartCoroutine(SectionTitleInAnimation());
	}
	
	/// <summary>
	/// Slides everything out, saves the choices and fills defaults: an empty room name becomes a
	/// default name and an empty password a single space. The room is then created with the variant
	/// and score indexes, the password and MatchState.Waiting as properties, the values
	/// GetLiveRoomInfoDone reads back.
	/// </summary>
	private IEnumerator FromCreateMatchToMatch()
	{
		audio.PlayOneShot(confirmSound);
		StartCoroutine(HeaderButtonsOutAnimation());
		StartCoroutine(BackButtonOutAnimation());
		StartCoroutine(SectionTitleOutAnimation());
		yield return StartCoroutine(CreateRoomBodyOutAnimation());		
		StartCoroutine(ButifarrinInAnimation());
		SavePreferences();
		currentGuiPage = GuiPage.Loading;
		if (roomName == string.Empty)
		{
			roomName = "Buticat room";
		}
		if (password == string.Empty)
		{
			password = " ";
		}
		
		myGame.CreateRoom(roomName, nick, GameManager.maxPlayers, new Dictionary<string, object>{
		                  {preferredVariantKey, preferredVariant},
		                  {preferredScoreKey, preferredScore},
		                  {passwordKey, password},
			              {matchStateKey, MatchState.Waiting}
		});
	}	

	/// <summary>
	/// Moves area from startPosition to targetPosition, writing the rect back each frame. It always
	/// jumps to startPosition rather than reading the current one. Progress i grows by deltaTime ×
	/// animationSpeed, and Vector2.Lerp clamps it at 1, so the last frame lands exactly on the
	/// target.
	/// </summary>
	public IEnumerator AnimateArea(BRect area, Vector2 startPosition, Vector2 targetPosition)
	{
		float i=0;
		while ( i < 1) {
			i += Time.deltaTime * animationSpeed;
			Rect areaRect = area.rect;
			areaRect.position = Vector2.Lerp(startPosition, targetPosition, i);
			area.rect = areaRect;

			yield return null;
		}
	}

	/// <summary>
	/// Vertical slide: butifarrin drops to y = Screen.height, below the visible area.
	/// </summary>
	public IEnumerator ButifarrinOutAnimation()
	{
		yield return StartCoroutine(AnimateArea(butifarrinArea, new Vector2(butifarrinArea.x, butifarrinOriginalY),
		                                    new Vector2(butifarrinArea.x, Screen.height)));
	}
	
	public IEnumerator ButifarrinInAnimation()
	{
		yield return StartCoroutine(AnimateArea(butifarrinArea, new Vector2(butifarrinArea.x, Screen.height),
		                                    new Vector2(butifarrinArea.x, butifarrinOriginalY)));
	}

	/// <summary>
	/// Header buttons leave past the right edge, x = Screen.width.
	/// </summary>
	public IEnumerator HeaderButtonsOutAnimation()
	{
		yield return StartCoroutine(AnimateArea(headerButtonsArea, new Vector2(headerButtonsOriginalX, headerButtonsArea.y),
		                                    			   new Vector2(Screen.width, headerButtonsArea.y)));
	}
	
	public IEnumerator HeaderButtonsInAnimation()
	{
		yield return StartCoroutine(AnimateArea(headerButtonsArea, new Vector2(Screen.width, headerButtonsArea.y),
		                                    			   new Vector2(headerButtonsOriginalX, headerButtonsArea.y)));
	}
	
	/// <summary>
	/// The back button leaves to x = −width, fully past the left edge.
	/// </summary>
	public IEnumerator BackButtonOutAnimation()
	{
		yield return StartCoroutine(AnimateArea(backButtonArea, new Vector2(backButtonOriginalX, backButtonArea.y),
		                                    new Vector2(-backButtonArea.width, backButtonArea.y)));
	}
	
	public IEnumerator BackButtonInAnimation()
	{
		yield return StartCoroutine(AnimateArea(backButtonArea, new Vector2(-backButtonArea.width, backButtonArea.y),
		                                    new Vector2(backButtonOriginalX, backButtonArea.y)));
	}
	
	public IEnumerator RightBodyAreaOutAnimation()
	{
		yield return StartCoroutine(AnimateArea(rightBodyArea, new Vector2(originalRightBodyX, rightBodyArea.y),
		                                    new Vector2(Screen.width, rightBodyArea.y)));
	}
	
	public IEnumerator RightBodyAreaInAnimation()
	{
		yield return StartCoroutine(AnimateArea(rightBodyArea, new Vector2(Screen.width, rightBodyArea.y),
		                                    new Vector2(originalRightBodyX, rightBodyArea.y)));
	}
	
	public IEnumerator ViewRoomsBodyAreaInAnimation()
	{
		yield return StartCoroutine(AnimateArea(viewRoomsWrapperArea, new Vector2(Screen.width, viewRoomsWrapperArea.y),
		                                    new Vector2(viewRoomsWrapperOriginalX, viewRoomsWrapperArea.y)));
	}
	
	public IEnumerator ViewRoomsBodyAreaOutAnimation()
	{
		yield return StartCoroutine(AnimateArea(viewRoomsWrapperArea, new Vector2(viewRoomsWrapperOriginalX, viewRoomsWrapperArea.y),
		                                    new Vector2(Screen.width, viewRoomsWrapperArea.y)));
	}
	
	public IEnumerator RefreshButtonInAnimation()
	{
		yield return StartCoroutine(AnimateArea(refreshButtonArea, new Vector2(Screen.width, refreshButtonArea.y),
		                                    new Vector2(refreshButtonOriginalX, refreshButtonArea.y)));
	}
	
	public IEnumerator RefreshButtonOutAnimation()
	{
		yield return StartCoroutine(AnimateArea(refreshButtonArea, new Vector2(refreshButtonOriginalX, refreshButtonArea.y),
		                                    new Vector2(Screen.width, refreshButtonArea.y)));
	}

	public IEnumerator CreateRoomBodyInAnimation()
	{
		yield return StartCoroutine(AnimateArea(createRoomBodyArea, new Vector2(Screen.width, createRoomBodyArea.y),
		                                    new Vector2(createRoomBodyOriginalX, createRoomBodyArea.y)));
	}
	
	public IEnumerator CreateRoomBodyOutAnimation()
	{
		yield return StartCoroutine(AnimateArea(createRoomBodyArea, new Vector2(createRoomBodyOriginalX, createRoomBodyArea.y),
		                                    new Vector2(Screen.width, createRoomBodyArea.y)));
	}
	
	/// <summary>
	/// Fades the title alpha from 0 up to 1 over the same time the slides take.
	/// </summary>
	public IEnumerator SectionTitleInAnimation()
	{
		float i=0;
		while ( i < 1) {
			i += Time.deltaTime * animationSpeed;
			titleColor.a = i;
			yield return null;
		}
	}

	public IEnumerator SectionTitleOutAnimation()
	{
		float i=1;
		while ( i > 0) {
			i -= Time.deltaTime * animationSpeed;
			titleColor.a = i;
			yield return null;
		}
	}
}
