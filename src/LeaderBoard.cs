/*
 * Opens a game service connection, listens for connect and disconnect events, and shows the
 * leaderboard UI on a button press.
 */
using UnityEngine;

public class LeaderBoard : MonoBehaviour {
	public string leaderBoardId;
	private long highScore;
	void Awake()
	{
		SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Connect (); 

		UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;

		//Checking if user is already connected to game service. If so then call OnPlayerConnected function.
		if(SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
			OnPlayerConnected(); 
	}
	void OnDestroy() {
		// The events are static, so the handlers are removed here so that the events do not keep
		// calling a destroyed object.
		UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
	}
	void OnPlayerConnected() {
	

	}
	void OnPlayerDisconnected() {

	}
	public void LeaderBoardButton()
	{
		SA.Common.Pattern.Singleton<UM_GameServiceManager> .Instance.ShowLeaderBoardUI (leaderBoardId);
	}
}
