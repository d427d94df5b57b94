/*
 * Shows a message box with an accept button. Pressing the button leaves the room named by roomId
 * through AppWarpManager's client, then removes this component.
 */
using UnityEngine;

public class UserLeftGui : MonoBehaviour 
{
    private Rect messageArea;
    private Rect acceptButtonArea;
    private string acceptText;

    public string text { get; set; }
    public string roomId { get; set; }

    // Use this for initialization
    private void Start()
    {
        messageArea = EvbetroStudios.GuiTools.GuiHelper.GetAlignedArea(400f, 400f, EvbetroStudios.GuiTools.ScreenAlignment.LeftCenter);
        acceptButtonArea = EvbetroStudios.GuiTools.GuiHelper.GetAlignedArea(50f, 50f, EvbetroStudios.GuiTools.ScreenAlignment.MiddleLeft, messageArea);
        acceptText = I18n.T("Acceptar");
	}
	
    private void OnGUI()
    {
        GUI.Box(messageArea, text);

        if (GUI.Button(acceptButtonArea, acceptText))
        {
            AppWarpManager.instance.client.LeaveRoom(roomId);
            // Destroy(this) removes only this component, not its GameObject, so the box stops
            // drawing from the next frame.
            Destroy(this);
        }
    }
}
