/*
 * Plays each game through the same commands the console host takes, then checks the texts, fills,
 * scene names, saved prefs and log lines that result. The constructor resets the shared static
 * state and sends log lines to a list owned by the test. Answer turns "right" or "wrong" into the
 * command that answers the puzzle on screen at that moment. Every host command ends with one
 * frame, so after a load command the new scene has already started.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads scenes through the host's builders and plays them with the host's commands.
/// </summary>
public class GameTests
{
	private readonly List<string> logs = new List<string>();

	public GameTests()
	{
		// Home first, so that no frame of the last test's game runs in this one.
		Scenes.Register();
		Engine.Load("Home");
		PlayerPrefs.DeleteAll();
		GameData.ResetVariables();
		// A paused game leaves the scale at 0, and that would add no game time to any later frame.
		Time.timeScale = 1f;
		Advertisement.result = ShowResult.Finished;
		Advertisement.ready = true;
		// This is set after the Home load, so lines logged while Home starts don't reach this
		// list. A test that needs them loads Home again.
		Debug.output = logs.Add;
	}

	/// <summary>
	/// Runs host commands; "right" and "wrong" answer the game shown at that moment.
	/// </summary>
	static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			// Each right or wrong is resolved only when its turn comes, after the earlier commands
			// have run, because it reads the puzzle shown at that moment.
			Host.Run(command == "right" || command == "wrong" ? Answer(command == "right") : command);
		}
	}

	static string Scene
	{
		get { return SceneManager.GetActiveScene().name; }
	}

	static string Shown(string name)
	{
		return Engine.Find(name).GetComponent<Text>().text;
	}

	static bool Active(string name)
	{
		return Engine.Find(name).activeInHierarchy;
	}

	static float Health
	{
		get { return Engine.Find("HealthBar").GetComponent<Image>().fillAmount; }
	}

	/// <summary>
	/// Small to Large's blocks from the smallest number to the largest.
	/// </summary>
	static string[] Blocks()
	{
		// int.Parse needs every block label to show a number, so call this only once the blocks
		// have been filled.
		return Enumerable.Range(0, 6).Select(i => "Block" + i).OrderBy(b => int.Parse(Shown(b + "Text"))).ToArray();
	}

	static string Numbers()
	{
		return string.Join(" ", Enumerable.Range(0, 6).Select(i => Shown("Block" + i + "Text")));
	}

	static int Sum()
	{
		// The equation reads as terms joined by " + ", so "12 + 7" gives 19.
		return Shown("Equation").Split(" + ").Sum(int.Parse);
	}

	/// <summary>
	/// The command that answers the active game rightly or wrongly (in Small to Large, the first
	/// tap of a set).
	/// </summary>
	static string Answer(bool right)
	{
		switch (Scene)
		{
			case "SmallToLarge":
				// Right taps the smallest block and wrong the largest. With six distinct numbers
				// these are surely right and wrong only on a set's first tap.
				return "click " + (right ? Blocks().First() : Blocks().Last());
			case "SolveEquation":
				// Takes the first choice whose label equals the sum when right is asked, or
				// differs from it when wrong is asked. First throws if no choice fits.
				return "click Answer" + Enumerable.Range(0, 3).First(i => (Shown("Answer" + i + "Text") == Sum().ToString()) == right);
			default:
				// Picks the button by whether the shown answer matches. For "3 + 4" and "=7",
				// right gives Correct and wrong gives Wrong; with "=8" the two swap.
				return (Shown("Answer") == "=" + Sum()) == right ? "call Game Correct" : "call Game Wrong";
		}
	}

	[Fact]
	public void SmallToLargeClearsAnAscendingSetAndEndsOnAWrongTap()
	{
		Run("load SmallToLarge", "frames 10");
		Assert.Equal(1f, Health);
		string numbers = Numbers();
		Assert.Equal(6, Blocks().Select(b => int.Parse(Shown(b + "Text"))).Where(n => n >= 10 && n <= 119).Distinct().Count());
		foreach (string block in Blocks())
		{
			Run("click " + block);
		}
		Assert.False(Active("Tip"));
		Assert.True(Health < 1f);
		Assert.Equal("1", Shown("ClearedSets"));
		Assert.Equal(1, GameData.lastGameScore);
		Assert.Contains("Sound: Greeting", logs);
		Run("frames 6");
		Assert.NotEqual(numbers, Numbers());
		// Here the wrong tap comes without the 120 frames that the continue-offer tests wait
		// first, and it goes straight to GameOver.
		Run("wrong");
		Assert.Equal("GameOver", Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("SmallToLargeBestScore"));
	}

	[Fact]
	public void WrongSixthTapDoesNotClearTheSet()
	{
		// With the continue offer ready, a wrong tap doesn't end the game at once.
		Run("load SmallToLarge", "frames 120");
		// Descending taps never make an ascending set. The scene stays loaded behind the offer, so
		// the count is still there to read.
		foreach (string block in Blocks().Reverse())
		{
			Run("click " + block);
		}
		Assert.Equal("0", Shown("ClearedSets"));
	}

	[Fact]
	public void AdditionAddictionScoresTheSumAndEndsOnAnother()
	{
		Run("load SolveEquation");
		string shown = Shown("Equation") + Shown("Answer0Text") + Shown("Answer1Text") + Shown("Answer2Text");
		Run("right");
		Assert.Equal("1", Shown("Score"));
		Assert.Contains("Sound: Bloop", logs);
		Assert.NotEqual(shown, Shown("Equation") + Shown("Answer0Text") + Shown("Answer1Text") + Shown("Answer2Text"));
		Run("wrong");
		Assert.Equal("GameOver", Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("AdditionAddictionBestScore"));
	}

	[Fact]
	public void RightOrWrongScoresEitherButtonWhenItMatches()
	{
		Run("load RightOrWrong");
		HashSet<string> used = new HashSet<string>();
		// Runs until both Correct and Wrong have each been the right button. The answers are
		// random, so the number of passes varies, and each pass must add exactly one point.
		for (int score = 1; used.Count < 2; score++)
		{
			string command = Answer(true);
			used.Add(command);
			Run(command);
			Assert.Equal(score.ToString(), Shown("Score"));
		}
		int points = GameData.lastGameScore;
		Run("wrong");
		Assert.Equal("GameOver", Scene);
		Assert.Equal(points, PlayerPrefs.GetInt("RightOrWrongBestScore"));
	}

	[Fact]
	public void EscapePausesWithTheRunningScoreAndResumes()
	{
		// A key press takes effect in the frame that its own command runs, so the pause is already
		// on when the health is read.
		Run("load RightOrWrong", "right", "key Escape");
		float health = Health;
		Run("frames 30");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Active("PausePanel"));
		Assert.Equal("1", Shown("PauseScore"));
		Assert.Equal(health, Health);
		Run("key Escape", "frames 2");
		Assert.False(Active("PausePanel"));
		Assert.True(Health < health);
		Run("call InGame ReloadGame");
		Assert.Equal("0", Shown("Score"));
		Run("call InGame LoadHome");
		Assert.Equal("Home", Scene);
	}

	[Fact]
	public void NewGameStartsFromZero()
	{
		// The pause panel shows the running score, so a 0 there shows that the previous game's
		// point didn't carry over to the reloaded game.
		Run("load RightOrWrong", "right", "wrong", "call GameOver Reload", "key Escape");
		Assert.Equal("0", Shown("PauseScore"));
	}

	[Fact]
	public void ContinueOfferGoesOnAfterAFinishedAdOncePerGame()
	{
		Run("load SmallToLarge", "frames 120", "wrong");
		Assert.True(Active("RewardPanel"));
		string numbers = Numbers();
		// After a finished ad, the same game goes on with a fresh set and with the scale back at
		// 1. The second wrong tap then ends it, because the offer comes once per game.
		Run("call InGame OnYes");
		Assert.Contains("Ad shown: rewardedVideo", logs);
		Assert.False(Active("RewardPanel"));
		Assert.True(SmallToLargeNumberGame.instance.waitToStart);
		Assert.NotEqual(numbers, Numbers());
		Assert.Equal(1f, Time.timeScale);
		Run("wrong");
		Assert.Equal("GameOver", Scene);
	}

	[Theory]
	[InlineData("frames 400", ShowResult.Finished)]
	[InlineData("call InGame OnNo", ShowResult.Finished)]
	[InlineData("call InGame OnYes", ShowResult.Skipped)]
	[InlineData("call InGame OnYes", ShowResult.Failed)]
	[InlineData("call InGame OnYes", ShowResult.Finished, false)]
	[InlineData("key Escape, key Escape, frames 400", ShowResult.Finished)]
	public void ContinueOfferEndsTheGameOtherwise(string command, ShowResult result, bool ready = true)
	{
		// The result is set before the load so that the ad answers with it. Ready is changed only
		// after the offer is open.
		Advertisement.result = result;
		Run("load RightOrWrong", "frames 120", "right", "wrong", "frames 60");
		// Sixty frames after the offer opens, the timer has dropped from the 5 it was built with
		// to 4.
		Assert.Equal("4", Shown("RewardTimer"));
		Advertisement.ready = ready;
		// The data string may hold several commands, split at each comma and space. Every case
		// must still end in GameOver with the one point scored.
		Run(command.Split(", "));
		Assert.Equal("GameOver", Scene);
		Assert.Equal(1, GameData.lastGameScore);
	}

	[Theory]
	[InlineData("SmallToLarge", 60)]
	[InlineData("SolveEquation", 600)]
	[InlineData("RightOrWrong", 600)]
	public void EmptyHealthBarEndsTheGameAndReloadPlaysItAgain(string scene, int frames)
	{
		Run("load " + scene, "right", "frames " + frames);
		Assert.Equal("GameOver", Scene);
		Run("call GameOver Reload");
		Assert.Equal(scene, Scene);
	}

	[Theory]
	[InlineData("RightOrWrong", 9, 0.002f)]
	[InlineData("RightOrWrong", 10, 0.008f)]
	[InlineData("RightOrWrong", 20, 0.012f)]
	[InlineData("SolveEquation", 10, 0.008f)]
	[InlineData("SolveEquation", 20, 0.012f)]
	public void DrainQuickensAtTenAndTwentyPoints(string scene, int points, float drain)
	{
		Run("load " + scene);
		for (int i = 0; i < points; i++)
		{
			Run("right");
		}
		float health = Health;
		Run("frames 1");
		// Compares, to four decimals, the drain of a single frame at scale 1: 0.002 below 10
		// points, 0.008 from 10 and 0.012 from 20.
		Assert.Equal(drain, health - Health, 4);
	}

	[Fact]
	public void GameOverShowsTheGameAndPostsOnlyANewBest()
	{
		string[] texts = { "Score", "Best", "TotalXP", "Level", "Feedback" };
		string board = "Leaderboard " + GameData.RightOrWrongLeaderboardId;
		Run("load RightOrWrong", "right", "wrong");
		Assert.Equal(new[] { "1", "1", "1", "0", "TRY HARDER" }, texts.Select(Shown));
		Assert.Equal(1, PlayerProgressData.PlayerXP);
		Assert.Contains(board + ": posted 1", logs);
		Run("call GameOver Reload", "wrong");
		Assert.Equal(new[] { "0", "1", "1", "0", "TRY HARDER" }, texts.Select(Shown));
		// The second game's 0 is no new best, so only the first game's score was posted.
		Assert.Single(logs, l => l.Contains("posted"));
		Run("call GameOver ShareStatus", "call GameOver ShowLeaderboard");
		Assert.Contains(logs, l => l.StartsWith("Share: "));
		Assert.Contains(logs, l => l.StartsWith(board + ": best "));
	}

	[Theory]
	[InlineData(20, 7, 1)]
	[InlineData(0, 0, 0)]
	public void GameOverGivesALevelForEachWhole25Xp(int xp, int score, int level)
	{
		// XP 20 plus the score 7 gives 27, which holds one whole 25, so the level is 1. Zero and
		// zero give level 0.
		PlayerProgressData.PlayerXP = xp;
		GameData.lastGameScore = score;
		Run("load GameOver");
		Assert.Equal(level, PlayerProgressData.CurrentLevel);
		Assert.Equal(level.ToString(), Shown("Level"));
	}

	[Fact]
	public void BackOnGameOverGoesHomeAndLoadGamePlaysSmallToLarge()
	{
		Run("load GameOver", "key Escape");
		Assert.Equal("Home", Scene);
		Run("load GameOver", "call GameOver LoadGame");
		Assert.Equal("SmallToLarge", Scene);
	}

	[Fact]
	public void HomeLeaderboardButtonShowsEveryBoard()
	{
		Run("load Home", "call Home OnLeaderboardPress");
		Assert.Contains(logs, l => l.StartsWith("Leaderboards: "));
	}

	[Fact]
	public void DialTypesUpToTenDigitsDeletesAndDials()
	{
		Run("load Dial");
		for (int i = 0; i < 11; i++)
		{
			Run("call Dial TypeNumber 1");
		}
		Assert.Equal("1111111111", Shown("UserInput"));
		Run("call Dial DeleteLast", "call Dial DialNumber");
		Assert.Equal("111111111", Shown("UserInput"));
		Assert.Contains("Wrong Number", logs);
		Run("load Dial");
		foreach (char digit in Shown("GivenNumber"))
		{
			Run("call Dial TypeNumber " + digit);
		}
		Run("call Dial DialNumber");
		Assert.Contains("Correct Number", logs);
	}

	[Fact]
	public void SoundsPlayOnlyWhileSoundIsOn()
	{
		Run("load SolveEquation", "right");
		// The first right answer played Bloop, so sound is on after the constructor's reset.
		// Turning it off leaves exactly one Bloop line.
		GameData.Sound = 0;
		Run("right");
		Assert.Single(logs, "Sound: Bloop");
	}

	[Fact]
	public void AnimationHelpersPlayOnEnableAndHideAtTheEvent()
	{
		Run("load Home");
		Assert.Contains("PlayCircle animation plays", logs);
		Run("load SmallToLarge", "call TimeAddition Deactivate");
		Assert.False(Active("TimeAddition"));
	}
}
