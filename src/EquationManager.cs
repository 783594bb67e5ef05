/*
 * Runs the right-or-wrong game: each round shows a random sum with a claimed result, and the
 * player answers through Correct or Wrong while the health bar drains every frame. A right call
 * scores and starts a new round. A wrong call offers InGame's reward panel once if an ad is ready,
 * and otherwise ends the game, as an empty bar does. Game end saves the best score and loads the
 * game-over scene with the result in GameData.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EquationManager : MonoBehaviour
{
	public static EquationManager instance;

	[SerializeField] private Image healthBar;
	[SerializeField] private Text equationText;
	[SerializeField] private Text answerText;
	[SerializeField] private Text scoreText;

	[SerializeField] private int lowerLimit = 1;
	[SerializeField] private int upperLimit = 20;
	[SerializeField] private float healthDeduction = 0.002f;

	private float healthStart = 100f;
	private int firstNumber;
	private int secondNumber;
	private int correctAnswer;
	private int providedAnswer;

	private float healthEnd;
	private int score;

	/// <summary>
	/// Stays true until the first answer, so the bar does not drain before the player starts;
	/// InGame sets it again after a rewarded continue.
	/// </summary>
	public bool waitToStart { get; set; }
	void Awake()
	{
		instance = this;
		waitToStart = true;
	}

	void Start()
	{
		GameData.ResetVariables();
		GameData.lastPlayedGame = SceneManager.GetActiveScene().name;
		GameData.lastGameLeaderboardId = GameData.RightOrWrongLeaderboardId;

		GenerateEquation();
	}

	public void GenerateEquation()
	{
		healthBar.fillAmount = healthStart;
		// The int Range overload excludes its maximum, hence the +1: both terms fall in 1..20 by
		// default, so sums run from 2 to 40.
		firstNumber = UnityEngine.Random.Range(lowerLimit, upperLimit + 1);
		secondNumber = UnityEngine.Random.Range(lowerLimit, upperLimit + 1);
		correctAnswer = firstNumber + secondNumber;
		// Half the time the true sum is shown; otherwise a number from 10 to 39 is shown, which
		// can still equal the sum and is then judged right.
		providedAnswer = GetRandomBool() ? correctAnswer : UnityEngine.Random.Range(10, 40);

		equationText.text = firstNumber.ToString() + " + " + secondNumber.ToString();
		answerText.text = "=" + providedAnswer.ToString();
	}

	private bool GetRandomBool()
	{
		return UnityEngine.Random.value >= 0.5;
	}

	void Update()
	{
		if (Time.timeScale == 0 || InGame.instance.RewardPanelVisible)
		{
			return;
		}
		if (!waitToStart)
		{
			// healthEnd keeps its default of 0, so the bar drains until it is empty.
			if (healthBar.fillAmount > healthEnd)
			{
				healthBar.fillAmount -= healthDeduction;
			}
			else
			{
				EndGame();
			}
		}
	}

	public void Correct()
	{
		if (waitToStart)
		{
			waitToStart = false;
		}
		if (providedAnswer == correctAnswer)
		{
			UpdateStatus();
		}
		else if (InGame.instance.ShowedAdOnce == false && InGame.instance.IsAdReady == true)
		{
			InGame.instance.ToggleRewardPanel();
		}
		else
		{
			EndGame();
		}
	}

	public void Wrong()
	{
		if (waitToStart)
		{
			waitToStart = false;
		}
		if (providedAnswer != correctAnswer)
		{
			UpdateStatus();
		}
		else if (InGame.instance.ShowedAdOnce == false && InGame.instance.IsAdReady == true)
		{
			InGame.instance.ToggleRewardPanel();
		}
		else
		{
			EndGame();
		}
	}

	private void UpdateStatus()
	{
		AudioPlayer.instance.PlaySound(SoundEffects.Bloop);
		score++;
		scoreText.text = score.ToString();
		GameData.lastGameScore = score;
		// The drain speeds up with the score: 0.002 per frame below 10 points, 0.008 from 10 and
		// 0.012 from 20.
		if (score >= 20)
		{
			healthDeduction = 0.012f;
		}
		else if (score >= 10)
		{
			healthDeduction = 0.008f;
		}
		GenerateEquation();
	}

	public void EndGame()
	{
		// GetInt returns 0 before any best is saved, so the first game with a score above 0 sets a
		// record.
		int bestScore = PlayerPrefs.GetInt("RightOrWrongBestScore");
		if (score > bestScore)
		{
			PlayerPrefs.SetInt("RightOrWrongBestScore", score);
			GameData.submitScore = true;
			bestScore = score;
		}

		GameData.lastGameBest = bestScore;
		GameData.lastGameScore = score;
		SceneManager.LoadScene(GameData.Scenes.GameOver.ToString());
	}
}
