using UnityEngine;

/// <summary>
/// Creates a Notification at the bottom-right of the screen
/// </summary>
public class NotificationGui : MonoBehaviour
{
    private Rect notificationArea;
    public GUISkin mySkin;

    public string text { get; set; }

    private void Awake()
    {
        // The area is computed once in Awake, so a later change of screen size does not move the
        // box.
        notificationArea = EvbetroStudios.GuiTools.GuiHelper.GetAlignedArea(500f, 100f, EvbetroStudios.GuiTools.ScreenAlignment.BottomRight);
    }

    private void OnGUI()
    {
        // The skin is set on every OnGUI pass because GUI.skin is global and other components may
        // change it.
        GUI.skin = mySkin;

        GUI.Box(notificationArea, text);
    }

}
