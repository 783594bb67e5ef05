/*
 * Static values that carry one game's result across scene loads. The game scenes write the score,
 * best, scene name and leaderboard id, and the game-over scene reads them.
 */
using UnityEngine;

public static class GameData
{
	public static int lastGameScore = 0;
	public static int lastGameBest;
	public static string lastPlayedGame;
	public static string lastGameLeaderboardId;
	public static bool submitScore;

	public static string SmallToLargeLeaderboardId { get { return "YOUR_SMALL_TO_LARGE_LEADERBOARD_ID"; } }
	public static string AdditionAddictionLeaderboardId { get { return "YOUR_ADDITION_ADDICTION_LEADERBOARD_ID"; } }
	public static string RightOrWrongLeaderboardId { get { return "YOUR_RIGHT_OR_WRONG_LEADERBOARD_ID"; } }

	public static void ResetVariables()
	{
		// A new game starts from 0; the best is overwritten when a game ends.
		submitScore = false;
		lastGameScore = 0;
	}

	/// <summary>
	/// Scenes are loaded by these names through ToString, so each name must match a scene name.
	/// </summary>
	public enum Scenes
	{
		Home,
		GameOver,
		SmallToLarge,
		GameSelection,
		RightOrWrong,
		Settings,
		Info
	}

	public static int Sound
	{
		get
		{
			// The first read stores 1, so the sound setting has a value from the start.
			if (!PlayerPrefs.HasKey("Sound"))
			{
				PlayerPrefs.SetInt("Sound", 1);
			}
			return PlayerPrefs.GetInt("Sound");
		}
		set { PlayerPrefs.SetInt("Sound", value); }
	}
}
