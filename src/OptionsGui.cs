/*
 * Draws the options screen with language and sound toggles and returns to the page it was opened
 * from. Setting previousGuiPage records the origin page and starts Main's transition into options
 * for that page. The back button's callback applies the choices and starts the reverse transition
 * for the same page. Both paths use the Main cached in Start, so Start must run first.
 */
using UnityEngine;

public class OptionsGui : MainGuiBase
{
    private GuiPage _previousGuiPage;
    private int selectedLanguage;
    /// <summary>
    /// Index into the Sí/No grid. It starts at 0 (sound on) and is not loaded from
    /// AudioListener.volume.
    /// </summary>
    private int selectedSound;

    public GuiPage previousGuiPage
    {
        get { return _previousGuiPage; }
        // Each assignment starts a transition coroutine, so assigning again starts another one.
        // Pages other than the five listed cases are stored but start no transition, and the back
        // button then starts none either.
        set 
        {
            _previousGuiPage = value;

            switch (value)
            {
                case GuiPage.Main:
                    StartCoroutine(mainGui.FromMainToOptions());
                    break;
                case GuiPage.MainMenu:
                    StartCoroutine(mainGui.FromMainMenuToOptions());
                    break;
                case GuiPage.ViewRooms:
                    StartCoroutine(mainGui.FromViewRoomsToOptions());
                    break;
                case GuiPage.CreateMatch:
                    StartCoroutine(mainGui.FromCreateRoomToOptions());
                    break;
                case GuiPage.EnterPassword:
                    StartCoroutine(mainGui.FromPasswordToOptions());
                    break;
            }
        }
    }

    protected override void Start()
    {
        base.Start();

        // Index 0 is Català and 1 is Castellano in the grid below, so any language other than
        // Catalan selects Castellano.
        selectedLanguage = I18n.preferredLanguage == SystemLanguage.Catalan ? 0 : 1;
    }

    public override void ShowGui()
    {
        mainGui.ShowHeader();

        mainGui.ShowSectionTitle(mainGui.optionsText);

        // Show butifarrin
        mainGui.ShowButifarrin();

        GUI.skin.label.fontSize = mainGui.bigFontSize;

        GUILayout.BeginArea(mainGui.rightBodyArea.rect);

        GUILayout.FlexibleSpace();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

        GUILayout.BeginVertical();
        GUILayout.Label("Idioma:");
        GUILayout.Space(mainGui.labelBottomMargin);
        int newLanguage = GUILayout.SelectionGrid(selectedLanguage, new string[] { "Català", "Castellano" }, 2, "Grid",
            GUILayout.Height(mainGui.variantAndScoreButtonHeight), GUILayout.Width(mainGui.variantButtonWidth * 2.2f));

        // SelectionGrid returns an index on every OnGUI pass, so comparing it with the stored
        // value plays the switch sound only when the choice actually changes.
        if (selectedLanguage != newLanguage)
        {
            selectedLanguage = newLanguage;
            audio.PlayOneShot(mainGui.switchSound);
        }        

        GUILayout.FlexibleSpace();

        GUILayout.Label(mainGui.soundText);
        GUILayout.Space(mainGui.labelBottomMargin);
        int newSelectedSound = GUILayout.SelectionGrid(selectedSound, new string[] { "Sí", "No" }, 2, "Grid",
            GUILayout.Height(mainGui.variantAndScoreButtonHeight), GUILayout.Width(mainGui.scoreButtonWidth * 2));

        if (selectedSound != newSelectedSound)
        {
            selectedSound = newSelectedSound;
            audio.PlayOneShot(mainGui.switchSound);
        }       

        GUILayout.EndVertical();

        GUILayout.FlexibleSpace();

        GUILayout.EndHorizontal();

        GUILayout.FlexibleSpace();

        GUILayout.EndArea();

        mainGui.ShowBackButton(() =>
        {
            // Choices take effect only when leaving through the back button: index 0 maps to
            // Catalan and full volume, and index 1 maps to Spanish and silence.
            SystemLanguage chosenLanguage = selectedLanguage == 0 ? SystemLanguage.Catalan : SystemLanguage.Spanish;
            AudioListener.volume = selectedSound == 0 ? 1 : 0;
                
            mainGui.SaveLanguage(chosenLanguage);

            switch (previousGuiPage)
            {
                case GuiPage.Main:
                    StartCoroutine(mainGui.FromOptionsToMain());
                    break;
                case GuiPage.MainMenu:
                    StartCoroutine(mainGui.FromOptionsToMainMenu());
                    break;
                case GuiPage.ViewRooms:
                    StartCoroutine(mainGui.FromOptionsToViewRooms());
                    break;
                case GuiPage.CreateMatch:
                    StartCoroutine(mainGui.FromOptionsToCreateRoom());
                    break;
                case GuiPage.EnterPassword:
                    StartCoroutine(mainGui.FromOptionsToPassword());
                    break;
            }
        });
    }
}
