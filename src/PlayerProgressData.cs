using UnityEngine;

/// <summary>
/// The player's XP and level, kept in PlayerPrefs across games.
/// </summary>
public static class PlayerProgressData
{
	public static int PlayerXP
	{
		get { return PlayerPrefs.GetInt("PlayerXP"); }
		set { PlayerPrefs.SetInt("PlayerXP", value); }
	}

	public static int CurrentLevel
	{
		get { return PlayerPrefs.GetInt("CurrentLevel"); }
		set { PlayerPrefs.SetInt("CurrentLevel", value); }
	}
}
