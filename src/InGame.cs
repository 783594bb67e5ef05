/*
 * Shared in-game layer for the game scenes. It handles the Escape-key pause, a one-time offer to
 * continue after a miss by watching a rewarded ad, and a countdown that ends the game if the offer
 * is left alone. The game managers call ToggleRewardPanel and read RewardPanelVisible,
 * ShowedAdOnce and IsAdReady. The ad result then either restarts the round through ContinueGame or
 * ends it through FinishGame, and each of those picks its target by the active scene's name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class InGame : MonoBehaviour
{
	public static InGame instance;
	[SerializeField] private GameObject panel;
	[SerializeField] private GameObject rewardPanel;
	[SerializeField] private GameObject overlay;
	[SerializeField] private Text scoreText;
	[SerializeField] private Text rewardTimerText;

	private bool yesOrNoPressed;
	/// <summary>
	/// Seconds left on the reward offer, counted down by UpdateRewardTimer.
	/// </summary>
	private int timerDuration = 5;

	public bool RewardPanelVisible { get; set; }
	public bool ShowedAdOnce { get; set; }
	public bool IsAdReady { get; set; }


	void Awake()
	{
		instance = this;
		RewardPanelVisible = false;
		ShowedAdOnce = false;
	}

	void Start()
	{
		StartCoroutine(CheckForAd());
	}

	/// <summary>
	/// Checks ad readiness once, two seconds after start; the games offer the reward panel only
	/// when this came back true.
	/// </summary>
	IEnumerator CheckForAd()
	{
		yield return new WaitForSeconds(2f);
		IsAdReady = Advertisement.IsReady();

	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			PauseOrResume();
		}
	}

	void UpdateRewardTimer()
	{
		// Runs every second once the panel opens: starting from 5 it shows 4, 3, 2, 1 and 0, and
		// the next tick ends the game.
		if (timerDuration > 0)
		{
			timerDuration--;
			rewardTimerText.text = timerDuration.ToString();
		}
		else if (RewardPanelVisible)
		{
			FinishGame();
		}
	}

	public void PauseOrResume()
	{

		// The reward panel hides while paused and shows again on resume, so the pause panel and
		// reward panel never show together and the offer stays open.
		if (RewardPanelVisible)
		{
			rewardPanel.SetActive(Time.timeScale == 0);
		}
		if (Time.timeScale == 0)
		{
			Time.timeScale = 1;
			panel.SetActive(false);
			overlay.SetActive(RewardPanelVisible);

		}
		else
		{
			Time.timeScale = 0;
			panel.SetActive(true);
			scoreText.text = GameData.lastGameScore.ToString();
			overlay.SetActive(true);

		}
	}

	public void ToggleRewardPanel()
	{
		if (RewardPanelVisible == false)
		{
			rewardPanel.SetActive(true);
			overlay.SetActive(true);
			RewardPanelVisible = true;
			// Starts the one-second countdown; OnYes and OnNo cancel it.
			InvokeRepeating("UpdateRewardTimer", 1f, 1f);

		}
		else
		{
			rewardPanel.SetActive(false);
			overlay.SetActive(false);
			RewardPanelVisible = false;

		}
	}

	public void OnNo()
	{
		CancelInvoke("UpdateRewardTimer");
		// yesOrNoPressed makes repeated taps do nothing until the ad result clears it.
		if (yesOrNoPressed)
		{
			return;
		}

		yesOrNoPressed = true;
		FinishGame();
	}

	public void OnYes()
	{
		CancelInvoke("UpdateRewardTimer");
		if (yesOrNoPressed)
		{
			return;
		}

		yesOrNoPressed = true;
		ShowRewardedAd();
	}

	void ShowRewardedAd()
	{
		Debug.Log("Initialized " + Advertisement.isInitialized);
		// Set before the ad shows, so the games offer the panel only once per scene.
		ShowedAdOnce = true;
		StartCoroutine(WaitForAd());
		Debug.Log("Is ready " + Advertisement.IsReady("rewardedVideo"));
		if (Advertisement.IsReady("rewardedVideo"))
		{
			Debug.Log("ad ready");
			ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
		else
		{
			HandleShowResult(ShowResult.Failed);
		}
	}

	IEnumerator WaitForAd()
	{
		// Freezes game time while the ad plays, waits one frame for it to start, then restores the
		// earlier scale.
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;

		yield return null;

		while (Advertisement.isShowing)
		{
			yield return null;
		}
		Time.timeScale = currentTimeScale;
	}

	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				Debug.Log("The ad was successfully shown.");
				ToggleRewardPanel();
				yesOrNoPressed = false;
				ContinueGame();
				break;
			case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				yesOrNoPressed = false;
				FinishGame();
				break;
			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				yesOrNoPressed = false;
				FinishGame();
				break;
		}
	}

	void FinishGame()
	{
		string currentScene = SceneManager.GetActiveScene().name;
		// The scene name picks which game manager ends the game; any other scene does nothing.
		if (string.Equals(currentScene, "SmallToLarge"))
		{
			SmallToLargeNumberGame.instance.EndGame();
		}
		else if (string.Equals(currentScene, "SolveEquation"))
		{
			SolveEquationManager.instance.EndGame();
		}
		else if (string.Equals(currentScene, "RightOrWrong"))
		{
			EquationManager.instance.EndGame();
		}
	}

	void ContinueGame()
	{
		string currentScene = SceneManager.GetActiveScene().name;
		if (string.Equals(currentScene, "SmallToLarge"))
		{
			SmallToLargeNumberGame.instance.waitToStart = true;
			SmallToLargeNumberGame.instance.GenerateNumbers();
		}
		else if (string.Equals(currentScene, "SolveEquation"))
		{
			SolveEquationManager.instance.waitToStart = true;
			SolveEquationManager.instance.GenerateEquation();

		}
		else if (string.Equals(currentScene, "RightOrWrong"))
		{
			EquationManager.instance.waitToStart = true;
			EquationManager.instance.GenerateEquation();
		}
	}

	public void ReloadGame()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void LoadHome()
	{
		SceneManager.LoadScene(GameData.Scenes.Home.ToString());
	}

	void OnDestroy()
	{
		// Time scale is global, so it is restored here; otherwise the next scene would start
		// paused.
		Time.timeScale = 1;
	}
}
