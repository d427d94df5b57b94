/*
 * Shows or hides the chat button through Animator triggers, making it clickable only while shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatButton : MonoBehaviour {
	public void Enters () {
		GetComponent<Button>().interactable = true;
		GetComponent<Animator>().SetTrigger("Enters");
	}

	public void Exits () {
		GetComponent<Button>().interactable = false;
		GetComponent<Animator>().SetTrigger("Exits");
	}
}
