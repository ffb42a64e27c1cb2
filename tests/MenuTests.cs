/*
 * Drives the main menu through the same Host and checks its text, the values it saves and its
 * online features. Start resets the static data-loading flags before each new host run, and
 * GameTests builds on it. The tests cover the mode selector and its highscore line, colour
 * changes, leaderboard stats loaded from the Play Games registries, sound toggles, quitting and
 * the loading spinner. Outcomes are read from the text that Host returns, from PlayerPrefs and
 * from Config.
 */
using System.Linq;
using Example;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Utills;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class MenuTests
    {
        /// <summary>Starts the host as a new run of the game, whose statics hold no online data.</summary>
        internal static string Start(bool android = false, string player = null)
        {
            // Both flags are statics, so without this step a load begun or finished in an earlier
            // test would still count in this one.
            Config.DataLoadingSuccessful = Config.LoadingData = false;
            return Host.Start(android, player);
        }

        /// <summary>
        /// Returns the first scene object with this exact name and throws if there is none.
        /// </summary>
        internal static GameObject Find(string name)
        {
            return Engine.Objects.First(o => o.name == name);
        }

        [Fact]
        public void ShowsTheModeAndItsHighscoreOrTheUnknownPlayer()
        {
            Assert.Contains("PLAY PRACTICE\nHighscore: 0\n", Start());
            // Highscores are saved per mode index, so "Highscore1" belongs to mode 1, COMPACT.
            PlayerPrefs.SetInt("Highscore1", 7);
            Assert.Contains("PLAY COMPACT\nHighscore: 7\n", Host.Run("menu NextModeButton"));
            // On Android with no signed-in player, the menu shows the unknown-player text, with
            // the local highscore marked by an asterisk.
            Assert.Contains("Unknown player\nYour highscore: 0*\nConnect to internet", Start(true));
        }

        [Fact]
        public void ModeStepsWrapAroundAndAreSaved()
        {
            Start();
            // Stepping back from index 0 wraps to 5 and saves it; stepping forward from 5 wraps to
            // 0.
            Assert.Contains("PLAY STAIRS", Host.Run("menu PreviousModeButton"));
            Assert.Equal(5, PlayerPrefs.GetInt("ActiveModeIndex"));
            Assert.Contains("PLAY PRACTICE", Host.Run("menu NextModeButton"));
        }

        [Fact]
        public void PlayButtonOrSpaceStartsTheChosenMode()
        {
            Start();
            Host.Run("menu PreviousModeButton");
            // Space starts the mode just as the play button does, and no candle sets exist until
            // the controller is touched.
            Assert.Contains("sets 0", Host.Run("key Space"));
            Assert.IsType<Modes.StairsMode>(Config.ActiveMode);
            Start();
            Host.Run("menu PlayModeButton");
            Assert.IsType<Modes.PracticeMode>(Config.ActiveMode);
        }

        [Fact]
        public void MainColourRepaintsTheMenuAtOnce()
        {
            Start();
            Host.Run("menu MainColorChangeButton");
            // One press moves the main colour index from 0 to 1 and repaints the menu candle and
            // the panel at once, and the new colour isn't white.
            Assert.Equal(1, PlayerPrefs.GetInt("ActiveMainColorIndex"));
            Assert.Equal(Config.ActiveMainColor, Find("Candle").GetComponent<SpriteRenderer>().color);
            Assert.Equal(Config.ActiveMainColor, Find("Panel").GetComponent<Image>().color);
            Assert.NotEqual(Config.ActiveMainColor, new Color(1f, 1f, 1f));
        }

        [Fact]
        public void PlayerColourRepaintsTheParticles()
        {
            Start();
            Color first = Config.ActivePlayerColor;
            Host.Run("menu PlayerColorChangeButton");
            Assert.NotEqual(first, Config.ActivePlayerColor);
            Assert.Equal(Config.ActivePlayerColor, Find("Drop").GetComponent<ParticleSystem>().startColor);
        }

        [Fact]
        public void ReloadShowsOnlineStatsAndFailsWithoutSignIn()
        {
            Start(true, "Ann");
            PlayGamesPlatform.Boards["<PRACTICE_LEADERBOARD_ID>"] = new() { ["Bob"] = 9, ["Ann"] = 4, ["Cy"] = 1 };
            PlayGamesPlatform.Boards["<TOTAL_SCORE_LEADERBOARD_ID>"] = new() { ["Ann"] = 20 };
            // While data loads, the buttons are disabled and the dots of the loading text grow at
            // each step.
            string loading = Host.Run("menu ReloadAllData");
            Assert.Contains("PLAY PRACTICE   (disabled)", loading);
            Assert.Contains(".LOADING DATA.   (disabled)", loading);
            Assert.Contains("..LOADING DATA..", Host.Run("wait 0.02"));
            // Scores of 9, 4 and 1 put the player 2nd of 3, with the mode's best score of 9 by
            // another player; the mode highscore is then taken from the board.
            Assert.Contains("Ann\nMode score: 4 (rank: 2/3)\nTotal score: 20 (rank: 1/1)\nBest score in mode: 9 by:\nBob\n", Host.Run("wait 0.1"));
            Assert.Equal(4, Config.ModeHighscore);
            PlayGamesPlatform.Boards["<PRACTICE_LEADERBOARD_ID>"]["Ann"] = 12;
            Host.Run("menu ReloadAllData");
            // At 12 the player ranks 1/3, and the line becomes the second score in the mode, still
            // 9.
            Assert.Contains("Mode score: 12 (rank: 1/3)\nTotal score: 20 (rank: 1/1)\nSecond score in mode: 9 by:\nBob\n", Host.Run("wait 0.1"));

            // Without a signed-in player, reloading fails and the unknown-player text stays.
            Start(true);
            Host.Run("menu ReloadAllData");
            Assert.Contains("Unknown player\nYour highscore: 0*\nConnect", Host.Run("wait 0.1"));
            Assert.False(Config.DataLoadingSuccessful);
        }

        [Fact]
        public void LeaderboardsAndAchievementsShowOnlyAfterSignIn()
        {
            // Signed in on a non-Android run, both Play Games views open; with no player, neither
            // does.
            Start(false, "Ann");
            PlayGamesPlatform.Achievements["<DOT_ACHIEVEMENT_ID>"] = 3;
            Host.Run("menu ShowLeaderboards");
            Assert.Contains("Play Games shows leaderboards", Host.Run("wait 0.1"));
            Host.Run("menu ShowAchievements");
            Assert.Contains("Play Games shows achievements: <DOT_ACHIEVEMENT_ID> 3", Host.Run("wait 0.1"));
            Start();
            Host.Run("menu ShowLeaderboards");
            Host.Run("menu ShowAchievements");
            Assert.DoesNotContain("Play Games", Host.Run("wait 0.1"));
        }

        [Fact]
        public void SoundTogglesAreSavedAndShown()
        {
            Start();
            // "false" switches a toggle off; with sounds off, a tap produces no sound line.
            Host.Run("menu MuteMusicButton false");
            Assert.DoesNotContain("Sound:", Host.Run("menu MuteSoundsButton false"));
            Host.Run("menu PlayModeButton");
            Assert.DoesNotContain("Sound:", Host.Run("tap"));
            Host.Run("key Escape");
            Assert.Contains("MuteMusicButton: off\nMuteSoundsButton: off", Host.Run("key Escape"));
            // Switching sounds back on lists three sounds in the output, and music stays muted.
            string unmuted = Host.Run("menu MuteSoundsButton true");
            Assert.Contains("Sound: FireDestroy\nSound: WaterDestroy\nSound: WaterFlap", unmuted);
            Assert.True(Config.MuteMusic);
        }

        [Fact]
        public void QuitButtonOrEscapeEndsTheGame()
        {
            Start();
            // Both the quit button and Escape on the menu set Application.quitting.
            Host.Run("menu QuitGameButton");
            Assert.True(Application.quitting);
            Start();
            Host.Run("key Escape");
            Assert.True(Application.quitting);
        }

        [Fact]
        public void LoadingIndicatorKeepsSpinning()
        {
            Start();
            // The indicator is sampled three times 0.1 seconds apart, and each sample must differ
            // from the one before it.
            Quaternion first = Find("Loading Indicator").transform.rotation;
            Host.Run("wait 0.1");
            Quaternion second = Find("Loading Indicator").transform.rotation;
            Host.Run("wait 0.1");
            Assert.NotEqual(first, second);
            Assert.NotEqual(second, Find("Loading Indicator").transform.rotation);
        }
    }
}
