/*
 * Shows the last game's score and best with a feedback line, and adds the score to the saved
 * player XP. It raises the saved level when whole 25-XP steps pass it, and posts the best score to
 * the leaderboard only when the game set a new record.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using StuckPixel;


public class GameOver : MonoBehaviour
{
	[SerializeField] private Text lastGameScoreText;
	[SerializeField] private Text lastGameBestScoreText;
	[SerializeField] private Text totalXpText;
	[SerializeField] private Text levelText;
	[SerializeField] private Text feedbackText;

	private int totalXP;
	private int level;

	void Start ()
	{
		lastGameScoreText.text = GameData.lastGameScore.ToString();
		lastGameBestScoreText.text = GameData.lastGameBest.ToString();
		// Feedback tiers by score are 0–5, 6–10, 11–20, 21–30 and above 30; for example, a score
		// of 12 shows GOOD.
		if (GameData.lastGameScore <= 5)
		{
			feedbackText.text = "TRY HARDER";
		}
		else if (GameData.lastGameScore <= 10)
		{
			feedbackText.text = "NOT BAD";
		}
		else if (GameData.lastGameScore <= 20)
		{
			feedbackText.text = "GOOD";
		}
		else if (GameData.lastGameScore <= 30)
		{
			feedbackText.text = "GREAT JOB!";
		}
		else if (GameData.lastGameScore > 30)
		{
			feedbackText.text = "YOU'RE AWESOME!";
		}

		totalXP = PlayerProgressData.PlayerXP + GameData.lastGameScore; 
		PlayerProgressData.PlayerXP = totalXP;
		totalXpText.text = totalXP.ToString();

		// One level for each whole 25 XP in the total, e.g. 20 + 7 = 27 reaches level 1.
		if (totalXP / 25 > PlayerProgressData.CurrentLevel)
		{
			LevelUp();
		}
		levelText.text = PlayerProgressData.CurrentLevel.ToString();

		if (GameData.submitScore)
		{
			Gpgs.instance.PostScoreToLeaderboard(GameData.lastGameLeaderboardId,GameData.lastGameBest);
		}

	}

	public void Reload()
	{
		// Reloads whichever game scene wrote its name before ending.
		SceneManager.LoadScene(GameData.lastPlayedGame);
	}


	public void ShareStatus()
	{
		SPAndroidShare.ShareScreenshot("Number Dash", "I'm loving this game!!", false, false);

	}

	void LevelUp()
	{
		// The level is the total XP divided by 25, rounded down; for example, 60 XP gives level 2.
		level = totalXP / 25;
		PlayerProgressData.CurrentLevel = level;
	}

	public void ShowLeaderboard()
	{
		Gpgs.instance.ShowLeaderboard(GameData.lastGameLeaderboardId);
	}
}
