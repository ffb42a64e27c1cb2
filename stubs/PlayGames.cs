// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi): sign-in succeeds for the
// player name that the host sets and fails when none is set; leaderboards and achievements are kept in
// memory; answers come on the next frame, as from a server; the "show" calls print what they would show.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
        /// <summary>The player who signs in; none plays offline.</summary>
        public static string PlayerName;
        /// <summary>Each board's best score for each player.</summary>
        public static readonly Dictionary<string, Dictionary<string, long>> Boards = new Dictionary<string, Dictionary<string, long>>();
        public static readonly Dictionary<string, int> Achievements = new Dictionary<string, int>();

        public void Authenticate(Action<bool> callback) { Engine.Later(() => callback(PlayerName != null)); }

        public string GetUserDisplayName() { return PlayerName; }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (PlayerName != null)
            {
                Dictionary<string, long> scores = Board(board);
                scores[PlayerName] = Math.Max(score, scores.GetValueOrDefault(PlayerName));
            }
            Engine.Later(() => callback(PlayerName != null));
        }

        public void IncrementAchievement(string achievement, int steps, Action<bool> callback)
        {
            if (PlayerName != null) Achievements[achievement] = Achievements.GetValueOrDefault(achievement) + steps;
            Engine.Later(() => callback(PlayerName != null));
        }

        /// <summary>Answers with the top rows, the player's score and rank, and the count of players.</summary>
        public void LoadScores(string board, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            PlayGamesScore[] rows = Board(board).OrderByDescending(s => s.Value).Select((s, i) => new PlayGamesScore { userName = s.Key, value = s.Value, rank = i + 1 }).ToArray();
            LeaderboardScoreData data = new LeaderboardScoreData
            {
                Status = PlayerName != null ? ResponseStatus.Success : ResponseStatus.NotAuthorized,
                PlayerScore = rows.FirstOrDefault(r => r.userName == PlayerName) ?? new PlayGamesScore { userName = PlayerName },
                Scores = rows.Take(rowCount).ToArray(),
                ApproximateCount = (ulong)rows.Length
            };
            Engine.Later(() => callback(data));
        }

        /// <summary>Prints one board, or all of them when none is named.</summary>
        public void ShowLeaderboardUI(string board)
        {
            if (PlayerName == null) return;
            Debug.Log("Play Games shows leaderboards: " + string.Join("; ", Boards.Where(b => board == null || b.Key == board)
                .Select(b => b.Key + " " + string.Join(", ", b.Value.OrderByDescending(s => s.Value).Select(s => s.Key + " " + s.Value)))));
        }

        public void ShowAchievementsUI()
        {
            if (PlayerName != null) Debug.Log("Play Games shows achievements: " + string.Join(", ", Achievements.Select(a => a.Key + " " + a.Value)));
        }

        private static Dictionary<string, long> Board(string board)
        {
            if (!Boards.ContainsKey(board)) Boards[board] = new Dictionary<string, long>();
            return Boards[board];
        }
    }

    public class PlayGamesScore
    {
        public string userName;
        public long value;
        public int rank;
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart { TopScores, PlayerCentered }
    public enum LeaderboardCollection { Public }
    public enum LeaderboardTimeSpan { AllTime }
    public enum ResponseStatus { Success, NotAuthorized }

    public class LeaderboardScoreData
    {
        public ResponseStatus Status;
        public PlayGamesScore PlayerScore;
        public PlayGamesScore[] Scores;
        public ulong ApproximateCount;
    }
}
