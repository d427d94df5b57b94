/*
 * Runs the chat panel over the WarpClient. SendChat sends non-empty input and clears the field.
 * ChatReceived, hooked to the notify listener in OnEnable, cleans each incoming message, appends
 * it with the sender in bold and rebuilds the shown text. While the panel is closed, a badge
 * counts unread messages and a sound plays when the badge first appears. Enters clears the count
 * and hides the chat button.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using com.shephertz.app42.gaming.multiplayer.client;
using com.shephertz.app42.gaming.multiplayer.client.events;

public class ChatManager : MonoBehaviour {
	private InputField inputField;
	private Text chatTextComponent;
	public MyNotifyListener notifyListener;
	private WarpClient myGame;
	public ChatButton chatButton;
	private Animator animator;
	private bool isOpen;
	private int maxLines = 50;
	private int maxWordLength = 16;
	private int newMessages;
	private List<string> chatLines = new List<string>();
	private UnityAction<string> endEditListener;

	public GameObject chatNotification;
	public AudioClip newMessagesAudioClip;
	public AudioClip panelOpenSound;
	public AudioClip panelCloseSound;

	void Start () {
		inputField = transform.Find("TextInput").GetComponent<InputField>();
		chatTextComponent = transform.Find("ChatTextMask/ChatText").GetComponent<Text>();
		animator = GetComponent<Animator>();
		myGame = AppWarpManager.instance.client;
		transform.Find("ChatTitleLabel").GetComponent<Text>().text = I18n.T("Xat");
	}

	public void SendChat () {
		if (inputField.text != string.Empty) {
			myGame.SendChat(inputField.text);
			inputField.text = string.Empty;
		}
	}

	public void DisableChatText () {
		StartCoroutine(DisableChatTextCoroutine());
	}

	IEnumerator DisableChatTextCoroutine () {
		chatTextComponent.enabled = false;
		yield return new WaitForSeconds(0.5f);
		chatTextComponent.enabled = true;
	}

	void ChatReceived (ChatEvent eventObj) {
		// Extract the chat message
		string message = eventObj.getMessage();

		// Remove any new lines
		message = message.Replace("\r\n", string.Empty).Replace("\n", string.Empty).Replace("\r", string.Empty);
		// Collapses runs of whitespace, such as tabs or repeated spaces, into one space before
		// splitting on spaces.
		message = Regex.Replace(message, @"\s+", " ");

		// Layout the words
		string[] words = message.Split(new char[] { ' ' });
		message = string.Empty;
		foreach (string word in words) {
			// Long words are cut to maxWordLength - 1 characters, so a 20-character word keeps its
			// first 15.
			string newWord = (word.Length > maxWordLength) ? word.Remove(maxWordLength - 1) : word;
			message = message + newWord + " ";
		}
		// TrimEnd removes trailing whitespace, including the space added after the last word.
		message = message.TrimEnd();

		// Final chat text
		message = "\n" + "<b>" + eventObj.getSender() + ":</b> " + message;
		// Each line starts with a newline, so the joined text puts every message on its own line.
		chatLines.Add(message);

		// Update the UI
		if (chatLines.Count > maxLines) {
			// Keeps only the newest 50 lines by dropping the oldest one.
			chatLines.RemoveRange(0, 1);
		}

		chatTextComponent.text = string.Empty;
		foreach (string chatLine in chatLines) {
			chatTextComponent.text += chatLine;
		}
		
		// Update new messages
		if (!isOpen) {
			if (!chatNotification.activeSelf) {
				chatNotification.SetActive(true);
				// The sound plays once per batch of unread messages, and later ones only raise the
				// counter.
				audio.PlayOneShot(newMessagesAudioClip);
			}
			newMessages++;
			chatNotification.GetComponentInChildren<Text>().text = newMessages.ToString();
		}
	}

	void OnEnable () {
		notifyListener.chatReceived += ChatReceived;
		endEditListener = delegate(string text) {
			DisableChatText();
		};
		// Looks the input field up again because OnEnable can run before Start has set inputField.
		transform.Find("TextInput").GetComponent<InputField>().onEndEdit.AddListener(endEditListener);
	}

	void OnDisable () {
		notifyListener.chatReceived -= ChatReceived;
		// Removes the same delegate instance that OnEnable added.
		inputField.onEndEdit.RemoveListener(endEditListener);
	}

	public void Enters () {
		animator.SetTrigger("Enters");
		audio.PlayOneShot(panelOpenSound);
		isOpen = true;
		chatButton.Exits();
		if (chatNotification.activeSelf) {
			newMessages = 0;
			chatNotification.SetActive(false);
		}
	}

	public void Exits () {
		animator.SetTrigger("Exits");
		audio.PlayOneShot(panelCloseSound);
		isOpen = false;
		chatButton.Enters();
	}
}
