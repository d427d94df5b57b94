/*
 * Keeps one persistent object that initializes the multiplayer WarpClient with the configured keys
 * and optional recovery allowance, advances the client every frame and disconnects it on quit.
 */
using UnityEngine;
using com.shephertz.app42.gaming.multiplayer.client;

public class AppWarpManager : MonoBehaviour {
	public static AppWarpManager instance;
	public string apiKey;
	public string secretKey;
	public bool allowRecoverConnection;
	public int maxRecoveryTime = 60;

	public WarpClient client {
		get;
		private set;
	}

	void Awake () {
		// A later copy destroys itself, so the first instance and its client survive scene loads.
		if (instance != null) {
			Destroy(gameObject);
		} else {
			instance = this;
			Initialize();
			DontDestroyOnLoad(gameObject);
		}
	}

	void Initialize () {
		WarpClient.initialize(apiKey, secretKey);
		if (allowRecoverConnection)
			WarpClient.setRecoveryAllowance(maxRecoveryTime);

		client = WarpClient.GetInstance();
	}

	void Update () {
		client.Update();
	}

	void OnApplicationQuit () {
		client.Disconnect();
	}
}
