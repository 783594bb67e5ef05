/*
 * Asks Gpgs to show its main leaderboard UI when the home leaderboard button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using StuckPixel;

public class HomeUI : MonoBehaviour
{


	public void OnLeaderboardPress()
	{
		Gpgs.instance.ShowMainLeaderboardUI();
	}
}
