// Stand-in for the game-service plug-in (leaderboards): it connects at once and logs what it is asked.
using System;
using UnityEngine;

namespace SA.Common.Pattern {
	// One T, made on an object kept across scene loads.
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
		static T instance;
		public static T Instance {
			get {
				if (instance == null) {
					GameObject go = new GameObject (typeof (T).Name);
					DontDestroyOnLoad (go);
					instance = go.AddComponent<T> ();
				}
				return instance;
			}
		}
	}
}

public enum UM_ConnectionState { DISCONNECTED, CONNECTED }

public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager> {
	public static event Action OnPlayerConnected, OnPlayerDisconnected;
	public UM_ConnectionState ConnectionSate { get; private set; }

	public void Connect () {
		ConnectionSate = UM_ConnectionState.CONNECTED;
		Debug.Log ("Game services: player connected");
		if (OnPlayerConnected != null)
			OnPlayerConnected ();
	}
	public void SubmitScore (string leaderBoardId, long score) { Debug.Log ("Game services: score " + score + " submitted to " + leaderBoardId); }
	public void ShowLeaderBoardUI (string leaderBoardId) { Debug.Log ("Game services: leaderboard " + leaderBoardId + " shown"); }
}
