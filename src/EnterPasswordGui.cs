/*
 * Draws the password page on each GUI pass: header, title, a back button to the room list, the
 * room's name, a masked field and an accept button. The typed text stays in password from pass to
 * pass. Accepting plays the confirm sound, checks the text, and then empties the field whatever
 * the outcome.
 */
using UnityEngine;

/// <summary>
/// Asks the password of the room chosen in the room list: the right one joins the room, any other
/// shows the error overlay.
/// </summary>
public class EnterPasswordGui : MainGuiBase
{
    private string password = string.Empty;

    public RoomInfo selectedRoomWithPassword { get; set; }

    public override void ShowGui()
    {
        mainGui.ShowHeader();

        mainGui.ShowSectionTitle(mainGui.enterPasswordText);

        mainGui.ShowButifarrin();

        mainGui.ShowBackButton(() => StartCoroutine(mainGui.FromPasswordToViewRooms()));

        GUI.skin.label.fontSize = mainGui.labelFontSize;

        GUILayout.BeginArea(mainGui.rightBodyArea.rect);

        GUILayout.FlexibleSpace();

        GUILayout.Label(selectedRoomWithPassword.name);
        GUILayout.Space(mainGui.labelBottomMargin);
        // The field is masked with '*' and capped at 15 characters. Its return value must be
        // stored back into password, or the typed text is lost on the next pass.
        password = GUILayout.PasswordField(password, '*', 15,
            GUILayout.Height(mainGui.roomNameTextAndPasswordFieldHeight), GUILayout.Width(mainGui.mediumButtonWidth));

        GUILayout.FlexibleSpace();

        if (GUILayout.Button(mainGui.acceptText, GUILayout.Height(mainGui.mediumButtonHeight), GUILayout.Width(mainGui.mediumButtonWidth)))
        {
            audio.PlayOneShot(mainGui.confirmSound);

            if (password == selectedRoomWithPassword.password)
            {
                StartCoroutine(mainGui.FromPasswordToJoinRoom(selectedRoomWithPassword.id));
            }
            else
            {
                mainGui.InstantiateTutorial(mainGui.wrongPasswordText, true);
            }

            password = string.Empty;
        }

        GUILayout.FlexibleSpace();

        GUILayout.EndArea();
    }
}
