/*
 * Draws a top-left back button that shows a pressed texture for 0.2 seconds, plays a sound, and
 * then sets Main.currentGuiPage to the page passed in. Start computes the button rectangle, so
 * ShowBackButton must be called from OnGUI only after Start has run.
 */
using UnityEngine;
using System.Collections;

public class GuiBase : MonoBehaviour
{
    private Rect backButtonArea;
    private bool isBackButtonPressed;
    
    public AudioClip backButtonSound;
    public Texture2D backButtonTexture;
    public Texture2D backButtonPressedTexture;

    protected virtual void Start()
    {
        backButtonArea = EvbetroStudios.GuiTools.GuiHelper.GetAlignedArea(68f, 68f, EvbetroStudios.GuiTools.ScreenAlignment.TopLeft,
            EvbetroStudios.GuiTools.GuiHelper.GetScaledWidth(10f), 0f);
    }

    protected IEnumerator BackButtonPressed(GuiPage selectedGuiPage)
    {
        // Clicks during a running press animation are ignored, so repeated clicks cannot queue a
        // second page change.
        if (isBackButtonPressed)
            yield break;

        audio.PlayOneShot(backButtonSound);

        var originalTexture = backButtonTexture;
        backButtonTexture = backButtonPressedTexture;
        isBackButtonPressed = true;

        yield return new WaitForSeconds(0.2f);

        backButtonTexture = originalTexture;
        isBackButtonPressed = false;

        Main.currentGuiPage = selectedGuiPage;
    }

    public void ShowBackButton(GuiPage selectedGuiPage)
    {
        if (GUI.Button(backButtonArea, string.Empty, "label"))
        {
            StartCoroutine(BackButtonPressed(selectedGuiPage));
        }
    }    
}
