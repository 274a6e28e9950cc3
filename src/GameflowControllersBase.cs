using UnityEngine;

/// <summary>
/// Each method here only logs a warning, or returns a fixed value. Only pauseGame and resumeGame
/// are virtual. A subclass method with the same name as any other member hides it rather than
/// overriding it, so calls made through a GameflowControllersBase reference still reach these
/// bodies.
/// </summary>
public class GameflowControllersBase : MonoBehaviour {

	/// <summary>
	/// Dummy for Start();
	/// </summary>
	private void Start () {
		Debug.LogWarning("GamefloController.Start() function not set, using parent method which does nothing." +
		                 "To make this method work create it in GameFlowController. It should initialize proper GameState" +
		                 " and invoke start of the game");
	}

	/// <summary>
	/// Dummy for setPlayerObject.
	/// </summary>
	/// <param name="go"></param>
	public void setPlayerObject(GameObject go){
		Debug.LogWarning("GameflowController.setPlayerObject function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should set active player's object components in proper controllers");

	}

	/// <summary>
	/// Start the countdown time for particular player
	/// </summary>
	public void startTimer(){
		Debug.LogWarning("GameflowController. startTimer() function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should start countdown");
	}

	/// <summary>
	/// Dummy for countTime.
	/// </summary>
	private void countTime(){	
		Debug.LogWarning("GameflowController. countTime() function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should count time down to make time challenges work");
	}

	/// <summary>
	/// Dummy for formatTime.
	/// </summary>
	/// <returns>The time.</returns>
	/// <param name="time">Time.</param>
	private static string formatTime(float time){

		// The cast applies before the division, so fractions never reach minutes. For example,
		// 125.7 gives minutes 2, then time 5.7, seconds 5, and the result "02:05".
		int minutes = (int)time / 60;
		time = time % 60;
		// Seconds are truncated, not rounded. Minutes are not capped at two digits, so 6000 gives
		// "100:00".
		int seconds = (int)time;
		return minutes.ToString("00") +":"+ seconds.ToString("00");
	}

	/// <summary>
	/// Time is over! Dummy for TimeOver.
	/// </summary>
	public void TimeOver(){	
		Debug.LogWarning("GameflowController. TimeOver() function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should process the end of time challenge");
	}

	/// <summary>
	/// Dummy for endTimeChallenge.
	/// </summary>
	public void endTimeChallenge(){
		Debug.LogWarning("GameflowController. endTimeChallenge() function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should process completion of time challenge to make timeChallengesWork");
	}

	/// <summary>
	/// Pauses the game using other methods.
	/// </summary>
	public void togglePause(){
		// The branch depends on GameState.Instance.pausedGame. These base pause and resume bodies
		// never change that flag, so the toggle only alternates once an override updates it.
		if(GameState.Instance.pausedGame == true){
			resumeGame();	
		}
		else{
			pauseGame();
		}
	}
	
	/// <summary>
	/// Dummy for pauseGame.
	/// </summary>
	public virtual void pauseGame(){
		Debug.LogWarning("GameflowController.pauseGame() function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should pause the game and change GameState");	
		
	}

	/// <summary>
	/// Dummy for pauseTime.
	/// </summary>
	/// <returns><c>true</c>, if time was paused, <c>false</c> otherwise.</returns>
	private bool pauseTime(){
		Debug.LogWarning("GameflowController. pauseTime() function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should pause the time and save stats");
		// false reports that no time was paused.
		return false;
		
	}
	
	/// <summary>
	/// Dummy for hideHud.
	/// </summary>
	private void hideHud(){
		Debug.LogWarning("GameflowController.hideHud() function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should hide hud");
	}

	/// <summary>
	/// Dummy for resumeGame.
	/// </summary>
	public virtual void resumeGame(){
		Debug.LogWarning("GameflowController. resumeGame() function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should resume game, restore time and show proper hud or other GUI stuff");
	}

	/// <summary>
	/// Invokes the initialization of the scene.
	/// </summary>
	/// <param name="timeToInitialize">Time to initialize.</param>
	public void invokeInitializationSaved(float timeToInitialize){
		// timeToInitialize is ignored here.
		Debug.LogWarning("GameflowController.invokeInitializationSaved() function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should invoke scene initialization that changes GameState");	
		
	}

	/// <summary>
	/// Dummy for invokeGameStart.
	/// </summary>
	/// <param name="timeToStartGame">Time to start game.</param>
	public void invokeGameStart(float timeToStartGame){
		// timeToStartGame is ignored here.
		Debug.LogWarning("GameflowController. invokeGameStart() function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should invoke game start after specified time");
	}

	/// <summary>
	/// Dummy for actualGameStart.
	/// </summary>
	public void actualGameStart(){
		Debug.LogWarning("GameflowController. actualGameStart function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should start the game");
	}
	
	/// <summary>
	/// Dummy for actualSceneInitialized.
	/// </summary>
	private void actualSceneInitialized(){		
		Debug.LogWarning("GameflowController. actualSceneInitialized function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should save that the scene has been initialized and allowed movement");
	}

	/// <summary>
	/// Dummy for timeChallengeActivatorEntered.
	/// </summary>
	public void timeChallengeActivatorEntered(){
		Debug.LogWarning("GameflowController. timeChallengeActivatorEntered function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should process what happend when player enters time challenge trigger");
	}

	/// <summary>
	/// Dummy for startTimeChallengeCount.
	/// </summary>
	public void startTimeChallengeCount(){
		Debug.LogWarning("GameflowController.startTimeChallengeCount function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should start time challenge timer");
	}

	/// <summary>
	/// Dummy for reactivateTimeChallengeActivator.
	/// </summary>
	/// <param name="timeToActivate">Time to activate.</param>
	public void reactivateTimeChallengeActivator(float timeToActivate){
		// timeToActivate is ignored here.
		Debug.LogWarning("GameflowController.reactivateTimeChallengeActivator() function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should be created to make time challenge work");
	}

	/// <summary>
	/// Dummy for reactivateTC.
	/// </summary>
	public void reactivateTC(){
		Debug.LogWarning("GameflowController.reactivateTC() function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should reactivate time cahllenge object on the scene");
	}

	/// <summary>
	/// Dummy for startTimeChallenge.
	/// </summary>
	public void startTimeChallenge(){
		Debug.LogWarning("GameflowController.startTimeChallenge() function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should startTimeChallenge");
	}

	/// <summary>
	/// Dummy for sendEmptyStringsAfterCountdown.
	/// </summary>
	private void sendEmptyStringsAfterCountdown(){
		Debug.LogWarning("GameflowController.sendEmptyStringsAfterCountdown() function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should sent empty string after countdown to hide label");
		
	}

	/// <summary>
	/// Dummy for toggleInteraction.
	/// </summary>
	public void toggleInteraction(){
		Debug.LogWarning("GameflowController. toggleInteraction function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It should be used to activate and desactivate interaction");
	}

	/// <summary>
	/// Dummy for showInfoPopup.
	/// </summary>
	/// <param name="closeType">Close type.</param>
	/// <param name="text">Text.</param>
	/// <param name="picture">Picture to show.</param>
	/// <param name="priority">Priority of the popup.</param>
	public void showInfoPopup(PopupInfo.infoPopupCloseType closeType, string text, PopupInfo.infoPopupPictureType picture ,int priority = 50){
		// priority defaults to 50 when omitted. None of the arguments is used in this body.
		Debug.LogWarning("GameflowController. showInfoPopup function not set, using parent method which does nothing." +
			"To make this method work create it in GameFlowController. It shouldshow info popup");
	}


}
