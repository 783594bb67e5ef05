/*
 * Game-over screen for the small-to-large game: Escape returns home and LoadGame starts the game
 * again, both by scene name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SmallToLargeGameOver : MonoBehaviour
{

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			LoadHome();
		}
	}

	void LoadHome()
	{
		SceneManager.LoadScene("Home");
	}

	public void LoadGame()
	{
		SceneManager.LoadScene("SmallToLarge");
	}
}
