// Stand-in for the Play Games leaderboards plug-in, which cannot run here: it keeps in memory the
// highest score posted to each leaderboard id and logs what the leaderboard would show.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace StuckPixel
{
	public class Gpgs
	{
		public static readonly Gpgs instance = new Gpgs();

		private readonly SortedDictionary<string, int> bestScores = new SortedDictionary<string, int>();

		public void PostScoreToLeaderboard(string leaderboardId, int score)
		{
			bestScores.TryGetValue(leaderboardId, out int best);
			bestScores[leaderboardId] = System.Math.Max(best, score);
			Debug.Log("Leaderboard " + leaderboardId + ": posted " + score);
		}

		public void ShowLeaderboard(string leaderboardId)
		{
			bestScores.TryGetValue(leaderboardId, out int best);
			Debug.Log("Leaderboard " + leaderboardId + ": best " + best);
		}

		public void ShowMainLeaderboardUI()
		{
			Debug.Log("Leaderboards: " + (bestScores.Count == 0 ? "no scores yet" : string.Join(", ", bestScores.Select(b => b.Key + " " + b.Value))));
		}
	}
}
