/*
 * Runs the addition game: each round shows a random sum and puts the right result and two distinct
 * wrong results on three AnswerBlock buttons in random order, while the health bar drains every
 * frame. AnswerBlock passes a tap to CheckAnswer. A right answer scores and deals a new round. A
 * wrong one offers InGame's reward panel once if an ad is ready, and otherwise ends the game. Game
 * end saves the best score and loads the game-over scene with the result in GameData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SolveEquationManager : MonoBehaviour
{
	public static SolveEquationManager instance;

	[SerializeField] private Image healthBar;
	[SerializeField] private Text equationText;
	[SerializeField] private Text scoreText;
	[SerializeField] private GameObject tipText;
	[SerializeField] private AnswerBlock[] answerBlocks;

	[SerializeField] private int lowerLimit = 1;
	[SerializeField] private int upperLimit = 20;
	[SerializeField] private float healthDeduction = 0.002f;

	private float healthStart = 100f;
	private int firstNumber;
	private int secondNumber;
	private int correctAnswer;
	private int wrongAnswer1;
	private int wrongAnswer2;

	private float healthEnd;
	private int score;

	/// <summary>
	/// Working copy of answerBlocks that each round draws from without replacement, so every value
	/// lands on a different block.
	/// </summary>
	private List<AnswerBlock> answerBlockList;

	public bool waitToStart { get; set; }

	void Awake()
	{
		instance = this;
		waitToStart = true;
		answerBlockList = new List<AnswerBlock>();
	}

	void Start()
	{
		GameData.ResetVariables();
		GameData.lastPlayedGame = SceneManager.GetActiveScene().name;
		GameData.lastGameLeaderboardId = GameData.AdditionAddictionLeaderboardId;

		GenerateEquation();
	}

	public void GenerateEquation()
	{
		healthBar.fillAmount = healthStart;
		firstNumber = UnityEngine.Random.Range(lowerLimit, upperLimit + 1);
		secondNumber = UnityEngine.Random.Range(lowerLimit, upperLimit + 1);
		correctAnswer = firstNumber + secondNumber;
		// Wrong answers are sums of two numbers from the same range, so they look as likely as the
		// right one; a wrong answer equal to the right sum is shifted by 3 or 2.
		wrongAnswer1 = UnityEngine.Random.Range(lowerLimit, upperLimit + 1) + UnityEngine.Random.Range(lowerLimit, upperLimit + 1);
		if (wrongAnswer1 == correctAnswer)
		{
			wrongAnswer1 += 3;
		}
		wrongAnswer2 = UnityEngine.Random.Range(lowerLimit, upperLimit + 1) + UnityEngine.Random.Range(lowerLimit, upperLimit + 1);
		if (wrongAnswer2 == correctAnswer)
		{
			wrongAnswer2 += 2;
		}
		// Keeps the two wrong answers distinct, stepping once more past the right sum.
		if (wrongAnswer1 == wrongAnswer2)
		{
			// For example, with a right sum of 12 and both wrong rolls at 11, wrongAnswer1 becomes
			// 12 and then 13.
			wrongAnswer1++;
			if (wrongAnswer1 == correctAnswer)
			{
				wrongAnswer1++;
			}
		}

		equationText.text = firstNumber.ToString() + " + " + secondNumber.ToString();
		for (int i = 0; i < answerBlocks.Length; i++)
		{
			answerBlockList.Add(answerBlocks[i]);
		}

		// This needs at least three blocks. SetText and ResetStatus each give the block a fresh
		// random color, and ResetStatus makes it clickable again.
		int r = UnityEngine.Random.Range(0, answerBlockList.Count);
		answerBlockList[r].BlockValue = correctAnswer;
		answerBlockList[r].SetText(correctAnswer);
		answerBlockList[r].ResetStatus();
		answerBlockList.RemoveAt(r);

		r = UnityEngine.Random.Range(0, answerBlockList.Count);
		answerBlockList[r].BlockValue = wrongAnswer1;
		answerBlockList[r].SetText(wrongAnswer1);
		answerBlockList[r].ResetStatus();
		answerBlockList.RemoveAt(r);

		r = UnityEngine.Random.Range(0, answerBlockList.Count);
		answerBlockList[r].BlockValue = wrongAnswer2;
		answerBlockList[r].SetText(wrongAnswer2);
		answerBlockList[r].ResetStatus();
		answerBlockList.RemoveAt(r);

	}

	void Update()
	{
		if (Time.timeScale == 0 || InGame.instance.RewardPanelVisible)
		{
			return;
		}
		if (!waitToStart)
		{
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

	private void UpdateStatus()
	{
		score++;
		scoreText.text = score.ToString();
		GameData.lastGameScore = score;
		// Same speed-up as the right-or-wrong game: the drain per frame rises to 0.008 at 10
		// points and 0.012 at 20.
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
		int bestScore = PlayerPrefs.GetInt("AdditionAddictionBestScore");
		if (score > bestScore)
		{
			PlayerPrefs.SetInt("AdditionAddictionBestScore", score);
			GameData.submitScore = true;
			bestScore = score;
		}

		GameData.lastGameBest = bestScore;
		GameData.lastGameScore = score;
		SceneManager.LoadScene(GameData.Scenes.GameOver.ToString());
	}

	public void CheckAnswer(int answer)
	{
		// AnswerBlock plays the tap sound, so this only scores or fails.
		if (answer == correctAnswer)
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

	public void HideTip()
	{
		tipText.SetActive(false);
	}

}
