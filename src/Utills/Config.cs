using System;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Modes;
using UnityEngine;

namespace Utills
{
    /// <summary>
    /// The game's settings and state: the modes, the saved choices, the running game, the sounds
    /// and the online data that the menu shows.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// One row a mode: its name (the BaseMode subclass without "Mode"), its leaderboard and its
        /// achievement.
        /// </summary>
        public static readonly string[,] Modes =
        {
            { "Practice", "<PRACTICE_LEADERBOARD_ID>", "<PRACTICE_ACHIEVEMENT_ID>" },
            { "Compact", "<COMPACT_LEADERBOARD_ID>", "<COMPACT_ACHIEVEMENT_ID>" },
            { "Contrast", "<CONTRAST_LEADERBOARD_ID>", "<CONTRAST_ACHIEVEMENT_ID>" },
            { "Dot", "<DOT_LEADERBOARD_ID>", "<DOT_ACHIEVEMENT_ID>" },
            { "Fast", "<FAST_LEADERBOARD_ID>", "<FAST_ACHIEVEMENT_ID>" },
            { "Stairs", "<STAIRS_LEADERBOARD_ID>", "<STAIRS_ACHIEVEMENT_ID>" }
        };
        private const string TotalScoreLeaderboard = "<TOTAL_SCORE_LEADERBOARD_ID>";

        private static readonly Color[] mainColors =
        {
            new Color(1f, 1f, 1f), new Color(1f, 0.8f, 0.2f), new Color(1f, 0.4f, 0.4f), new Color(0.6f, 1f, 0.6f)
        };
        private static readonly Color[] playerColors =
        {
            new Color(0.2f, 0.6f, 1f), new Color(0.4f, 1f, 1f), new Color(0.6f, 0.4f, 1f), new Color(1f, 1f, 1f)
        };

        public static float CandleDestroyTime = 2f;
        /// <summary>The chance, in percent, that an interstitial shows at death.</summary>
        public static int ChanceToAd = 30;

        // The running game
        public static BaseMode ActiveMode;
        public static int Score, Misses, Minutes, Seconds;
        public static bool IsPlayerDead, ShowDeadGUI, KillOnNextMiss;
        public static float Acceleration;
        private static bool pauseGame;
        private static float gameSpeed = 1f;

        // Online data for the menu
        public static bool LoadingData, DataLoadingSuccessful;
        public static string PlayerName, AnotherPlayerName;
        public static int ModeRank, ModeScoresCount, TotalScoresRank, TotalScoresCount;
        public static long AnotherPlayerScore, TotalScoresValue;

        // Sounds, kept across scenes
        public static readonly AudioSource FireDestroy, WaterDestroy, WaterFlap;
        private static readonly AudioSource music;

        static Config()
        {
            FireDestroy = Sound("FireDestroy", MuteSounds);
            WaterDestroy = Sound("WaterDestroy", MuteSounds);
            WaterFlap = Sound("WaterFlap", MuteSounds);
            music = Sound("Music", MuteMusic);
            music.loop = true;
            music.Play();
        }

        // The saved choices wrap around at both ends, since the menu steps them with ++ and --.
        public static int ActiveModeIndex
        {
            get { return PlayerPrefs.GetInt("ActiveModeIndex"); }
            set { PlayerPrefs.SetInt("ActiveModeIndex", Wrap(value, Modes.GetLength(0))); }
        }
        public static int ActiveMainColorIndex
        {
            get { return PlayerPrefs.GetInt("ActiveMainColorIndex"); }
            set { PlayerPrefs.SetInt("ActiveMainColorIndex", Wrap(value, mainColors.Length)); }
        }
        public static int ActivePlayerColorIndex
        {
            get { return PlayerPrefs.GetInt("ActivePlayerColorIndex"); }
            set { PlayerPrefs.SetInt("ActivePlayerColorIndex", Wrap(value, playerColors.Length)); }
        }
        public static Color ActiveMainColor { get { return mainColors[ActiveMainColorIndex]; } }
        public static Color ActivePlayerColor { get { return playerColors[ActivePlayerColorIndex]; } }
        public static string ActiveLeaderboard { get { return Modes[ActiveModeIndex, 1]; } }
        public static string ActiveAchievment { get { return Modes[ActiveModeIndex, 2]; } }

        /// <summary>
        /// The saved highscore of the active mode. Saving it also reports the sum of all the mode
        /// highscores to the total-score leaderboard.
        /// </summary>
        public static int ModeHighscore
        {
            get { return PlayerPrefs.GetInt("Highscore" + ActiveModeIndex); }
            set
            {
                PlayerPrefs.SetInt("Highscore" + ActiveModeIndex, value);
                long total = Enumerable.Range(0, Modes.GetLength(0)).Sum(i => (long)PlayerPrefs.GetInt("Highscore" + i));
                Social.ReportScore(total, TotalScoreLeaderboard, success => { });
            }
        }

        /// <summary>
        /// True stops time. False gives time back its game speed.
        /// </summary>
        public static bool PauseGame
        {
            get { return pauseGame; }
            set
            {
                pauseGame = value;
                Time.timeScale = value ? 0f : gameSpeed;
            }
        }
        /// <summary>
        /// The time scale while the game runs.
        /// </summary>
        public static float GameSpeed
        {
            get { return gameSpeed; }
            set
            {
                gameSpeed = value;
                if (pauseGame == false)
                {
                    Time.timeScale = value;
                }
            }
        }

        public static bool MuteSounds
        {
            get { return PlayerPrefs.GetInt("MuteSounds") == 1; }
            set
            {
                PlayerPrefs.SetInt("MuteSounds", value ? 1 : 0);
                FireDestroy.mute = WaterDestroy.mute = WaterFlap.mute = value;
            }
        }
        public static bool MuteMusic
        {
            get { return PlayerPrefs.GetInt("MuteMusic") == 1; }
            set
            {
                PlayerPrefs.SetInt("MuteMusic", value ? 1 : 0);
                music.mute = value;
            }
        }

        /// <summary>
        /// Puts the run's state back to its defaults when the game scene starts. The mode's Awake
        /// then sets its own values.
        /// </summary>
        public static void StartRun()
        {
            Score = Misses = Minutes = Seconds = 0;
            IsPlayerDead = ShowDeadGUI = KillOnNextMiss = PauseGame = false;
            GameSpeed = 1f;
            Acceleration = 0.001f;
        }

        public static bool IsAdsActive()
        {
            return Application.platform == RuntimePlatform.Android;
        }

        /// <summary>
        /// A tap: the left mouse button or Space, pressed this frame.
        /// </summary>
        public static bool KeyForClick()
        {
            return Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space);
        }

        /// <summary>
        /// Signs in, then reads the active mode's leaderboard and the total-score leaderboard, one
        /// after the other. LoadingData stays true until the answers are in, and the callback gets
        /// whether all went well.
        /// </summary>
        public static void ReloadAllData(Action<bool> callback)
        {
            LoadingData = true;
            PlayGamesPlatform.Instance.Authenticate(success =>
            {
                if (success == false)
                {
                    EndLoading(false, callback);
                    return;
                }
                PlayerName = PlayGamesPlatform.Instance.GetUserDisplayName();
                LoadTopScores(ActiveLeaderboard, modeData =>
                {
                    if (modeData.Status != ResponseStatus.Success)
                    {
                        EndLoading(false, callback);
                        return;
                    }
                    if (modeData.PlayerScore.value > ModeHighscore)
                    {
                        ModeHighscore = (int)modeData.PlayerScore.value;
                    }
                    ModeRank = modeData.PlayerScore.rank;
                    ModeScoresCount = (int)modeData.ApproximateCount;
                    // The first other row is the best other player, or the second when this
                    // player leads.
                    PlayGamesScore another = modeData.Scores.FirstOrDefault(s => s.userName != PlayerName);
                    if (another != null)
                    {
                        AnotherPlayerScore = another.value;
                        AnotherPlayerName = another.userName;
                    }
                    LoadTopScores(TotalScoreLeaderboard, totalData =>
                    {
                        TotalScoresValue = totalData.PlayerScore.value;
                        TotalScoresRank = totalData.PlayerScore.rank;
                        TotalScoresCount = (int)totalData.ApproximateCount;
                        EndLoading(totalData.Status == ResponseStatus.Success, callback);
                    });
                });
            });
        }

        private static void LoadTopScores(string leaderboard, Action<LeaderboardScoreData> callback)
        {
            PlayGamesPlatform.Instance.LoadScores(leaderboard, LeaderboardStart.TopScores, 2, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, callback);
        }

        private static void EndLoading(bool success, Action<bool> callback)
        {
            DataLoadingSuccessful = success;
            LoadingData = false;
            callback(success);
        }

        private static int Wrap(int index, int count)
        {
            return (index % count + count) % count;
        }

        private static AudioSource Sound(string name, bool mute)
        {
            GameObject sound = new GameObject(name);
            UnityEngine.Object.DontDestroyOnLoad(sound);
            AudioSource source = sound.AddComponent<AudioSource>();
            source.mute = mute;
            return source;
        }
    }
}
