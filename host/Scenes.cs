/*
 * Builds the objects of each scene when the engine loads it: each builder creates GameObjects,
 * which join the scene being loaded, adds the scripts and UI components to them, and writes the
 * scripts' private fields by reflection. Register must run before any load, because loading looks
 * the builder up by name. Awake, OnEnable and Start run only after the whole builder has finished,
 * so the fields written here are already set when the scripts first run.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects as the scene would hold them and sets the scripts' serialized
/// fields, as the engine's serializer does.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// The names must match the strings given to SceneManager.LoadScene. Registering a name
		// again replaces its builder, so calling Register once per test does no harm.
		Engine.Register("SmallToLarge", SmallToLarge);
		Engine.Register("SolveEquation", SolveEquation);
		Engine.Register("RightOrWrong", RightOrWrong);
		Engine.Register("GameOver", GameOver);
		Engine.Register("Home", Home);
		Engine.Register("Dial", Dial);
	}

	static void SmallToLarge()
	{
		// Built first, so InGame and AudioPlayer come before Game in the scene's object list and
		// their Awake runs before the game's.
		AddInGame();
		SmallToLargeNumberGame game = new GameObject("Game").AddComponent<SmallToLargeNumberGame>();
		GameObject timeAddition = new GameObject("TimeAddition");
		timeAddition.AddComponent<Animation>();
		timeAddition.AddComponent<DeactivateObject>();
		GameObject[] buttons = new GameObject[6];
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i] = AddButton("Block" + i);
			buttons[i].AddComponent<Block>();
		}
		Set(game, "healthBar", AddImage("HealthBar"));
		Set(game, "timeAddition", timeAddition);
		Set(game, "clearedSetsText", AddText("ClearedSets", "0"));
		// This field receives the GameObject rather than its Text, and FieldInfo.SetValue throws
		// if the field's type can't hold the value.
		Set(game, "tipText", AddText("Tip", "Tap the numbers from smallest to largest").gameObject);
		Set(game, "buttons", buttons);
	}

	static void SolveEquation()
	{
		AddInGame();
		SolveEquationManager game = new GameObject("Game").AddComponent<SolveEquationManager>();
		AnswerBlock[] answerBlocks = new AnswerBlock[3];
		for (int i = 0; i < answerBlocks.Length; i++)
		{
			GameObject button = AddButton("Answer" + i);
			answerBlocks[i] = button.AddComponent<AnswerBlock>();
			// The button has no Text of its own, so this finds the child label that AddButton
			// made, named Answer0Text for the first button.
			Set(answerBlocks[i], "numberText", button.GetComponentInChildren<Text>());
		}
		Set(game, "healthBar", AddImage("HealthBar"));
		Set(game, "equationText", AddText("Equation", ""));
		Set(game, "scoreText", AddText("Score", "0"));
		Set(game, "tipText", AddText("Tip", "Tap the sum").gameObject);
		Set(game, "answerBlocks", answerBlocks);
	}

	static void RightOrWrong()
	{
		AddInGame();
		EquationManager game = new GameObject("Game").AddComponent<EquationManager>();
		Set(game, "healthBar", AddImage("HealthBar"));
		Set(game, "equationText", AddText("Equation", ""));
		Set(game, "answerText", AddText("Answer", ""));
		Set(game, "scoreText", AddText("Score", "0"));
	}

	static void GameOver()
	{
		GameObject gameOver = new GameObject("GameOver");
		// global:: is needed because inside Scenes the builder methods GameOver and Dial hide the
		// script types of the same names.
		global::GameOver screen = gameOver.AddComponent<global::GameOver>();
		gameOver.AddComponent<SmallToLargeGameOver>();
		Set(screen, "lastGameScoreText", AddText("Score", ""));
		Set(screen, "lastGameBestScoreText", AddText("Best", ""));
		Set(screen, "totalXpText", AddText("TotalXP", ""));
		Set(screen, "levelText", AddText("Level", ""));
		Set(screen, "feedbackText", AddText("Feedback", ""));
	}

	static void Home()
	{
		new GameObject("Home").AddComponent<HomeUI>();
		GameObject playCircle = new GameObject("PlayCircle");
		playCircle.AddComponent<Animation>();
		playCircle.AddComponent<PlayCircleAnimation>();
	}

	static void Dial()
	{
		global::Dial dial = new GameObject("Dial").AddComponent<global::Dial>();
		Set(dial, "userInput", AddText("UserInput", ""));
		Set(dial, "givenNumber", AddText("GivenNumber", "5550123456"));
	}

	/// <summary>
	/// The pause and continue controls and the sounds that every game scene holds.
	/// </summary>
	static void AddInGame()
	{
		InGame inGame = new GameObject("InGame").AddComponent<InGame>();
		GameObject panel = new GameObject("PausePanel");
		GameObject rewardPanel = new GameObject("RewardPanel");
		GameObject overlay = new GameObject("Overlay");
		Set(inGame, "scoreText", AddText("PauseScore", "0", panel));
		Set(inGame, "rewardTimerText", AddText("RewardTimer", "5", rewardPanel));
		// These are hidden while the scene is built, before the load's enable pass, so the panels
		// and their labels start inactive. Find still returns them, but Print skips them and
		// activeInHierarchy stays false until a script shows them.
		foreach (GameObject hidden in new[] { panel, rewardPanel, overlay })
		{
			hidden.SetActive(false);
		}
		Set(inGame, "panel", panel);
		Set(inGame, "rewardPanel", rewardPanel);
		Set(inGame, "overlay", overlay);

		GameObject audio = new GameObject("AudioPlayer");
		audio.AddComponent<AudioSource>();
		// Enum.GetNames returns the names in declaration order, so clips[0] is Bloop and clips[1]
		// is Greeting, matching PlaySound's use of the enum value as an index. Each clip's name is
		// what the sound log line shows.
		string[] names = Enum.GetNames(typeof(SoundEffects));
		Set(audio.AddComponent<AudioPlayer>(), "clips", Array.ConvertAll(names, n => new AudioClip { name = n }));
	}

	static GameObject AddButton(string name)
	{
		GameObject button = new GameObject(name);
		button.AddComponent<Image>();
		button.AddComponent<Button>();
		AddText(name + "Text", "", button);
		return button;
	}

	static Image AddImage(string name)
	{
		return new GameObject(name).AddComponent<Image>();
	}

	static Text AddText(string name, string text, GameObject parent = null)
	{
		Text label = new GameObject(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static void Set(Component component, string field, object value)
	{
		// Only non-public instance fields declared on the component's own type are found. A
		// misspelt, public or inherited field makes GetField return null, and then the call
		// throws.
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
	}
}
