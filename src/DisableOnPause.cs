/*
 * Hides its own GameObject when MultiPlayerGameManager raises gamePaused, listening only while
 * enabled.
 */
using UnityEngine;

public class DisableOnPause : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		MultiPlayerGameManager.gamePaused += DisableUi;
	}

	void OnDisable()
	{
		MultiPlayerGameManager.gamePaused -= DisableUi;
	}

	void DisableUi()
	{
		Debug.Log("Deshabilitamos UI durante la pausa");
		this.gameObject.SetActive(false);
	}
}
