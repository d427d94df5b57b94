/*
 * Draws the logo, calls ShowButifarrin, and spaces two language buttons evenly in the right body
 * area. A click plays the confirm sound, saves the language and switches to the Main page.
 */
using UnityEngine;

/// <summary>
/// First-start screen: the chosen language is saved through Main and the Main page follows.
/// </summary>
public class LanguageSelectionGui : MainGuiBase
{
    public override void ShowGui()
    {
        mainGui.ShowLogo();
        mainGui.ShowButifarrin();

        // This sets the shared skin's button font size, which later pages keep until they change
        // it.
        GUI.skin.button.fontSize = mainGui.mediumButtonFontSize;

        GUILayout.BeginArea(mainGui.rightBodyArea.rect);

        GUILayout.FlexibleSpace();
        ShowLanguageButton("Català", SystemLanguage.Catalan);
        GUILayout.FlexibleSpace();
        ShowLanguageButton("Castellano", SystemLanguage.Spanish);
        GUILayout.FlexibleSpace();

        GUILayout.EndArea();
    }

    /// <summary>
    /// The label is drawn as given, while the SystemLanguage value is what gets saved.
    /// </summary>
    private void ShowLanguageButton(string text, SystemLanguage language)
    {
        if (GUILayout.Button(text, GUILayout.Height(mainGui.mediumButtonHeight), GUILayout.Width(mainGui.mediumButtonWidth)))
        {
            audio.PlayOneShot(mainGui.confirmSound);
            mainGui.SaveLanguage(language);
            Main.currentGuiPage = GuiPage.Main;
        }
    }
}
