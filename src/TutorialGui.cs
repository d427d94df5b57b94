/*
 * Shows a full-screen tutorial or error message, spoken by a character texture beside a speech
 * globe, and removes it when the player taps anywhere. Start reads text and isError once to pick
 * the texture and style the text, so both must be set before it runs. AnimateTutorial slides the
 * content up from the bottom edge while fading in the backdrop. A tap stops it and runs
 * ExitTutorial, which reverses both and destroys the GameObject.
 */
using System.Collections;
using UnityEngine;

public class TutorialGui : MonoBehaviour
{
    private int notificationPadding = 20;
    private int notificationFontSize = 30;
    private float animationSpeed = 4;
    private Color fadedColor = Color.white;
    private Rect tutorialWrapperArea;
    private Rect notificationBoxArea;
    private Rect butifarrinArea;
    private Rect notificationGlobeArea;
    private Main mainGui;
    private bool exiting;

    public Texture2D backgroundTexture;
    public GUISkin mySkin;
    public Font tutorialFont;
    public Texture2D notificationGlobe;
    public Texture2D butifarrinProfessor;
    public Texture2D butifarrinSad;
    private Texture2D selectedButifarrinTexture;

    public string text { get; set; }
    public bool isError { get; set; }

	private void Start ()
    {
        // Requires an object tagged GameController that carries Main, whose layout rectangles
        // place every element drawn here.
        mainGui = GameObject.FindWithTag("GameController").GetComponent<Main>();

        // Scale notification values
        notificationPadding = (int)EvbetroStudios.GuiTools.GuiHelper.GetScaledHeight(notificationPadding);
        notificationFontSize = EvbetroStudios.GuiTools.GuiHelper.GetScaledFontSize(notificationFontSize);
        var globeWidth = EvbetroStudios.GuiTools.GuiHelper.GetScaledWidth(40);
        var globeHeight = EvbetroStudios.GuiTools.GuiHelper.GetScaledHeight(25);

        tutorialWrapperArea = new Rect(0, 0, Screen.width, Screen.height);

        // The globe sits just left of the right body's original x, vertically centred on the body.
        // For example, a body at y 100 with height 400 and a scaled globe height of 25 gives 100 +
        // 200 − 12.5 = 287.5.
        notificationGlobeArea = new Rect(
            mainGui.originalRightBodyX - globeWidth,
            mainGui.rightBodyArea.y + mainGui.rightBodyArea.height * 0.5f - globeHeight * 0.5f,
            globeWidth,
            globeHeight);

        // Pre-calculate the butifarrin area based on the right body
        butifarrinArea = mainGui.butifarrinArea.rect;
        butifarrinArea.y = mainGui.butifarrinOriginalY;

        if (isError)
        {
            selectedButifarrinTexture = butifarrinSad;
            // Error text is wrapped in rich-text color tags, which turn it red only where the
            // Notification style renders rich text.
            text = "<color=red>" + text + "</color>";
        }
        else
        {
            selectedButifarrinTexture = butifarrinProfessor;
        }

        StartCoroutine(AnimateTutorial());
	}

    private void OnGUI()
    {
        GUI.skin = mySkin;
        GUI.depth = 0; // Always place this in front

        // Scale notification styles
        GUI.skin.GetStyle("Notification").fontSize = notificationFontSize;
        GUI.skin.GetStyle("Notification").padding = new RectOffset(
            notificationPadding, notificationPadding, notificationPadding, notificationPadding);

        GUI.color = fadedColor;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundTexture);
        GUI.color = Color.white;

        // Draw logo outside wrapper area
        mainGui.ShowLogo();

        // Make an area size of the screen
        GUI.BeginGroup(tutorialWrapperArea);

        GUI.DrawTexture(butifarrinArea, selectedButifarrinTexture);

        GUI.DrawTexture(notificationGlobeArea, notificationGlobe);

        // Height is recomputed on every OnGUI pass from the current text and body width, so longer
        // messages get a taller box that stays left-centred in the body.
        float height = GUI.skin.GetStyle("Notification").CalcHeight(new GUIContent(text), mainGui.rightBodyArea.width);
        notificationBoxArea = EvbetroStudios.GuiTools.GuiHelper.GetAlignedArea(mainGui.rightBodyArea.width, height,
                EvbetroStudios.GuiTools.ScreenAlignment.LeftCenter, mainGui.rightBodyArea.rect, false);

        // Fix horizontal position when resizing the screen
        notificationBoxArea.x = mainGui.originalRightBodyX;

        GUI.Label(notificationBoxArea, text, "Notification");

        GUI.EndGroup();

        // An invisible, label-styled button over the whole screen catches the tap. The exiting
        // flag keeps later taps from restarting the exit animation.
        if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "label") && !exiting)
        {
            exiting = true;
            StopAllCoroutines();
            StartCoroutine(ExitTutorial());
        }   
    }

    private IEnumerator AnimateTutorial()
    {
        // Default values
        fadedColor.a = 0;
        float startY = Screen.height;
        float targetY = tutorialWrapperArea.y;

        tutorialWrapperArea.y = startY;

        // At speed 4, i goes from 0 to 1 in about a quarter second. Mathf.Lerp clamps i, so y ends
        // exactly at the target even if the last step pushes i past 1.
        float i = 0;
        while (i < 1)
        {
            i += Time.deltaTime * animationSpeed;
            fadedColor.a = i;
            tutorialWrapperArea.y = Mathf.Lerp(startY, targetY, i);
            yield return null;
        }
    }

    private IEnumerator ExitTutorial()
    {
        // Starts from the current y, so a tap during the entry slide exits from wherever that
        // slide had reached.
        float startY = tutorialWrapperArea.y;
        float targetY = Screen.height;
        
        float i = 0;
        while (i < 1)
        {
            i += Time.deltaTime * animationSpeed;
            fadedColor.a = 1 - i;
            tutorialWrapperArea.y = Mathf.Lerp(startY, targetY, i);
            yield return null;
        }

        Destroy(gameObject);
    }
}
