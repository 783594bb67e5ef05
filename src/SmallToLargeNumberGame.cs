/*
 * Runs the small-to-large game: each set deals six distinct random numbers onto the tiles, and the
 * player taps them in ascending order while the health bar drains every frame. A completed set
 * adds to the score and deals a new set. A wrong tap offers InGame's reward panel once if an ad is
 * ready, and otherwise ends the game. Game end saves the best score and loads the game-over scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SmallToLargeNumberGame : MonoBehaviour
{
	public static SmallToLargeNumberGame instance;

	[SerializeField] private Image healthBar;
	[SerializeField] private GameObject timeAddition;
	[SerializeField] private Text clearedSetsText;
	[SerializeField] private GameObject tipText;
	[SerializeField] private float timeReductionSpeed = 0.02f;

	[SerializeField] private GameObject[] buttons;
	private int upperLimitNumber = 120;
	private float duration = 20f;
	private int numberOfBlocks = 6;

	private List<int> numbers;
	private List<int> finalNumbers;
	private List<int> sortedList;

	private int responseCount;
	private int clearedSets;

	private float maxFill = 100f;
	private float minFill;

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
		GameData.lastGameLeaderboardId = GameData.SmallToLargeLeaderboardId;

		GenerateNumbers();

	}

	public void GenerateNumbers()
	{
		responseCount = 0;
		healthBar.fillAmount = maxFill;
		numbers = new List<int>();
		finalNumbers = new List<int>();
		sortedList = new List<int>();

		// The pool holds 10 to 119; each pick is removed from it, so the six numbers never repeat.
		for (int i = 10; i < upperLimitNumber; i++)
		{
			numbers.Add(i);
		}

		for (int i = 0; i < numberOfBlocks; i++)
		{
			int r = UnityEngine.Random.Range(0, numbers.Count);
			finalNumbers.Add(numbers[r]);
			// buttons needs at least numberOfBlocks entries, each with a Block and a child Text.
			buttons[i].GetComponentInChildren<Text>().text = finalNumbers[i].ToString();
			Block b = buttons[i].GetComponent<Block>();
			b.BlockValue = finalNumbers[i];
			b.ResetStatus();
			numbers.RemoveAt(r);
		}

		// Sorting a copy keeps finalNumbers in tile order, while sortedList gives the expected tap
		// order.
		sortedList = finalNumbers.GetRange(0, finalNumbers.Count);
		sortedList.Sort();
	}

	public void CompareResponse(int buttonValue)
	{
		responseCount++;
		// responseCount is 1 on the first tap, so it indexes sortedList from 0; for example, tiles
		// 57, 12, 88, 31, 104 and 20 must be tapped as 12, 20, 31, 57, 88, 104.
		if (buttonValue != sortedList[responseCount - 1])
		{
			if (InGame.instance.ShowedAdOnce == false && InGame.instance.IsAdReady == true)
			{
				InGame.instance.ToggleRewardPanel();
			}
			else
			{
				EndGame();
			}
			// A wrong tap doesn't count toward the set.
			return;
		}

		if (responseCount == numberOfBlocks)
		{
			Debug.Log("complete");
			AudioPlayer.instance.PlaySound(SoundEffects.Greeting);
			clearedSets++;
			clearedSetsText.text = clearedSets.ToString();
			GameData.lastGameScore = clearedSets;
			// The delay lets the last tile's click handler grey it before GenerateNumbers resets
			// every tile; a direct call would leave that tile grey in the new set.
			Invoke("GenerateNumbers", 0.1f);

		}
	}

	public void HideTip()
	{
		tipText.SetActive(false);
	}

	void Update()
	{
		if (Time.timeScale == 0 || InGame.instance.RewardPanelVisible)
		{
			return;
		}
		if (!waitToStart)
		{
			if (healthBar.fillAmount > minFill)
			{
				healthBar.fillAmount -= timeReductionSpeed;
			}
			else
			{
				EndGame();
			}
		}

	}


	public void EndGame()
	{
		int bestScore = PlayerPrefs.GetInt("SmallToLargeBestScore");
		if (clearedSets > bestScore)
		{
			PlayerPrefs.SetInt("SmallToLargeBestScore", clearedSets);
			GameData.submitScore = true;
			bestScore = clearedSets;
		}
		GameData.lastGameBest = bestScore;
		GameData.lastGameScore = clearedSets;
		SceneManager.LoadScene(GameData.Scenes.GameOver.ToString());
	}
}
