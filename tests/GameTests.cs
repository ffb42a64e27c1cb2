/*
 * Plays each game mode through the text-driven Host and checks what the player sees and what the
 * game records. Play restarts the host through MenuTests.Start, picks a mode index and presses the
 * play button, and every later step goes through Host.Run. A "touch ModeController" builds the
 * next batch of five candle sets, which Sets reads back in order as children of the object tagged
 * "Interface". Because the game state lives in statics such as Config, each test sets up its own
 * run and reads its results from Config, the scene and the Play Games registries.
 */
using System.Linq;
using Example;
using GooglePlayGames;
using UnityEngine;
using Utills;
using Xunit;

namespace Tests
{
    public class GameTests
    {
        /// <summary>Starts the host and plays the mode with this index in Config.Modes.</summary>
        private static void Play(int mode, bool android = false, string player = null)
        {
            MenuTests.Start(android, player);
            Config.ActiveModeIndex = mode;
            Host.Run("menu PlayModeButton");
        }

        private static GameObject Player()
        {
            return GameObject.FindGameObjectWithTag("Player");
        }

        /// <summary>
        /// Each child of the "Interface" object is one candle set, in the order the sets were
        /// built.
        /// </summary>
        private static Transform[] Sets()
        {
            return GameObject.FindGameObjectWithTag("Interface").transform.children.ToArray();
        }

        [Fact]
        public void EachModeBuildsFiveSetsAtItsSpacingAndHeights()
        {
            // Tables indexed by mode: the spacing between sets and the lowest and highest candle
            // height allowed in that mode.
            float[] distances = { 8f, 4f, 8f, 8f, 6f, 4f };
            int[] lowest = { 2, 3, 1, 2, 4, 1 }, highest = { 7, 6, 8, 7, 4, 5 };
            for (int mode = 0; mode < 6; mode++)
            {
                Play(mode);
                Host.Run("touch ModeController");
                Transform[] sets = Sets();
                // A set's height is the number of its children whose names begin with "Candle
                // Part".
                int[] heights = sets.Select(s => s.children.Count(c => c.gameObject.name.StartsWith("Candle Part"))).ToArray();
                Assert.Equal(5, sets.Length);
                Assert.All(heights, h => Assert.InRange(h, lowest[mode], highest[mode]));
                for (int i = 0; i < 5; i++)
                {
                    // Flame x is 16 + i × spacing − 0.045, checked to 3 decimals; for mode 0
                    // (spacing 8), set 2 puts it at 31.955.
                    Assert.Equal(16f + i * distances[mode] - 0.045f, sets[i].children.Single(c => c.CompareTag("CandleFlame")).position.x, 3);
                    // Only mode 3 places a barrier, halfway to the next set; for set 0 that is 16
                    // + 0.5 × 8 = 20.
                    Assert.Equal(mode == 3 ? 1 : 0, sets[i].children.Count(c => c.CompareTag("Barrier") && c.position.x == 16f + (i + 0.5f) * distances[mode]));
                }
                // The controller moves to 2 + 5 × spacing, so in mode 0 it sits at 42, past the
                // fifth set.
                Assert.Equal(2f + 5 * distances[mode], GameObject.FindGameObjectWithTag("ModeController").transform.position.x);
                // Modes 2 and 5 follow fixed height patterns, so a second batch is built and all
                // ten heights are compared: mode 2 alternates 1 and 8, and mode 5 climbs 1 to 8,
                // then steps back to 7 and 6.
                if (mode == 2 || mode == 5)
                {
                    Host.Run("touch ModeController");
                    int[] more = Sets().Skip(5).Select(s => s.children.Count(c => c.gameObject.name.StartsWith("Candle Part"))).ToArray();
                    Assert.Equal(mode == 2 ? new[] { 1, 8, 1, 8, 1, 8, 1, 8, 1, 8 } : new[] { 1, 2, 3, 4, 5, 6, 7, 8, 7, 6 }, heights.Concat(more));
                }
            }
        }

        [Fact]
        public void TapsFlapButNotWhilePausedOrDead()
        {
            Play(0);
            Rigidbody2D body = Player().GetComponent<Rigidbody2D>();
            // Gravity stays off until the first tap, and that tap switches it on and sets the
            // forward speed to 3.
            Assert.Equal(0f, body.gravityScale);
            Assert.Contains("Sound: WaterFlap", Host.Run("tap"));
            Assert.Equal(1f, body.gravityScale);
            Assert.Equal(3f, body.velocity.x);
            Host.Run("touch ModeController");
            Host.Run("touch CandleFlame");
            Host.Run("tap");
            // Once one flame has been put out, a flap's upward speed is 5 plus
            // Config.Acceleration.
            Assert.Equal(5f + Config.Acceleration, body.velocity.y, 4);
            // P pauses and a second P resumes; a tap while paused, or once IsPlayerDead is set,
            // plays no flap sound.
            Host.Run("key P");
            Assert.DoesNotContain("WaterFlap", Host.Run("tap"));
            Host.Run("key P");
            Config.IsPlayerDead = true;
            Assert.DoesNotContain("WaterFlap", Host.Run("tap"));
        }

        [Fact]
        public void PuttingOutAFlameScoresSpeedsUpAndRemovesTheSetLater()
        {
            Play(0);
            Host.Run("touch ModeController");
            Transform set = Sets()[0];
            Assert.Contains("Sound: FireDestroy", Host.Run("touch CandleFlame"));
            Assert.Equal(1, Config.Score);
            // One point raises Time.timeScale from 1 to 1.001.
            Assert.Equal(1.001f, Time.timeScale);
            Assert.DoesNotContain(set.children, c => c.CompareTag("CandleFlame"));
            Assert.Contains(set.children, c => c.gameObject.name == "Candle Steam");
            // Unity's bool conversion of a destroyed object is false, so the set is removed
            // between 1.9 and 2.1 seconds after its flame goes out.
            Host.Run("wait 1.9");
            Assert.True(set);
            Host.Run("wait 0.2");
            Assert.False(set);
        }

        [Fact]
        public void MissesCostOneTwoThreeUntilTheScoreDropsBelowZero()
        {
            Play(0);
            Host.Run("touch ModeController");
            // Two batches give enough flames to bank 3 points before the misses start.
            Host.Run("touch ModeController");
            Host.Run("touch CandleFlame");
            Host.Run("touch CandleFlame");
            Host.Run("touch CandleFlame");
            // The first miss costs 1, so 3 becomes 2; the GUI shows the penalty, the score and the
            // clock, which is still 0:00.
            Assert.Contains("GUI: -1 2 0:00", Host.Run("miss"));
            // The penalty text is gone from the output after half a second.
            Assert.DoesNotContain("-1", Host.Run("wait 0.5"));
            // The second miss costs 2, leaving 0, and the player survives; the third costs 3,
            // giving −3, and the player is removed.
            Assert.Contains("GUI: -2 0", Host.Run("miss"));
            Assert.NotNull(Player());
            Host.Run("miss");
            Assert.Equal(-3, Config.Score);
            Assert.Null(Player());

            // In mode 4 a single miss at score 0 kills the player, and the score stays 0.
            Play(4);
            Host.Run("touch ModeController");
            Host.Run("miss");
            Assert.Equal(0, Config.Score);
            Assert.Null(Player());
        }

        [Fact]
        public void ACircleKillsThePlayer()
        {
            Play(3);
            Host.Run("touch ModeController");
            Assert.Contains("player gone", Host.Run("touch Barrier"));
        }

        [Fact]
        public void DeathSavesABeatenHighscoreAndReportsTheRun()
        {
            // Mode 4 ends on the first miss, so each run ends on one "miss": the first after 2
            // points, the second after 1.
            Play(4, false, "Ann");
            Host.Run("touch ModeController");
            Host.Run("touch CandleFlame");
            Host.Run("touch CandleFlame");
            Host.Run("wait 1");
            Assert.Contains("Sound: WaterDestroy", Host.Run("miss"));
            int seconds = Config.Seconds;
            // Space restarts the same mode from the death screen.
            Host.Run("key Space");
            Host.Run("touch ModeController");
            Host.Run("touch CandleFlame");
            Host.Run("wait 1");
            Host.Run("miss");
            Host.Run("wait 0.1");
            // The mode highscore keeps the better run (2), while both achievements hold the points
            // of the two runs added together (2 + 1 = 3).
            Assert.Equal(2, Config.ModeHighscore);
            Assert.Equal(3, PlayGamesPlatform.Achievements["<FAST_ACHIEVEMENT_ID>"]);
            Assert.Equal(3, PlayGamesPlatform.Achievements["<SCORE_ACHIEVEMENT_ID>"]);
            Assert.Equal(2, PlayGamesPlatform.Boards["<FAST_LEADERBOARD_ID>"]["Ann"]);
            Assert.Equal(2, PlayGamesPlatform.Boards["<TOTAL_SCORE_LEADERBOARD_ID>"]["Ann"]);
            // The overall-time board holds the seconds of both runs added together.
            Assert.Equal(seconds + Config.Seconds, PlayGamesPlatform.Boards["<OVERALL_TIME_LEADERBOARD_ID>"]["Ann"]);
            Assert.True(Config.Seconds > 0);
        }

        [Fact]
        public void DeathMenuRestartsShowsTheLeaderboardOrGoesToTheMenu()
        {
            Play(4, true, "Ann");
            // With ChanceToAd at 100 an interstitial is shown on each death here; at 0 the next
            // death screen shows none.
            Config.ChanceToAd = 100;
            Host.Run("touch ModeController");
            Assert.Contains("Ad: interstitial", Host.Run("miss"));
            Assert.Contains("[Restart] [Leaderboard] [Menu]", Host.Run("wait 0.1"));
            Assert.Contains("Play Games shows leaderboards: <FAST_LEADERBOARD_ID>", Host.Run("click Leaderboard"));
            Host.Run("click Restart");
            Assert.IsType<Modes.FastMode>(Config.ActiveMode);
            Assert.NotNull(Player());
            Host.Run("touch ModeController");
            Assert.Contains("Ad: interstitial", Host.Run("miss"));
            Config.ChanceToAd = 0;
            Host.Run("wait 0.1");
            // Escape on the death screen goes to the menu and opens no Play Games leaderboard.
            string menu = Host.Run("key Escape");
            Assert.Contains("PLAY FAST", menu);
            Assert.DoesNotContain("Play Games", menu);

            // Starting another mode must clear the speed-up and every death flag.
            Config.ActiveModeIndex = 0;
            Host.Run("menu PlayModeButton");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Config.KillOnNextMiss || Config.IsPlayerDead || Config.ShowDeadGUI);
            Config.ChanceToAd = 30;
        }

        [Fact]
        public void ClockStartsAtTheFirstPointAndStopsAtDeath()
        {
            Play(0);
            Host.Run("touch ModeController");
            // The clock stays at 0:00 until the first point, even after 1.5 seconds have passed.
            Assert.Contains("GUI: 0 0:00", Host.Run("wait 1.5"));
            Host.Run("touch CandleFlame");
            Assert.Contains("GUI: 1 0:02", Host.Run("wait 2.1"));
            // With IsPlayerDead set, the clock stays at 0:02 for the next second.
            Config.IsPlayerDead = true;
            Assert.Contains("GUI: 1 0:02", Host.Run("wait 1"));
        }

        [Fact]
        public void PauseStopsTimeUntilResumed()
        {
            Play(0, false, "Ann");
            // Escape pauses; while paused, Time.time does not advance across a one-second wait.
            Host.Run("key Escape");
            float time = Time.time;
            Assert.Contains("[Resume] [Leaderboard] [Menu]", Host.Run("wait 1"));
            Assert.Equal(time, Time.time);
            // P resumes, the Menu key pauses again and Resume unpauses; the next P pauses once
            // more so that Leaderboard and Menu can be clicked.
            Host.Run("key P");
            Assert.Equal(1f, Time.timeScale);
            Host.Run("key Menu");
            Host.Run("click Resume");
            Assert.False(Config.PauseGame);
            Host.Run("key P");
            Assert.Contains("Play Games shows leaderboards", Host.Run("click Leaderboard"));
            Assert.Contains("PLAY PRACTICE", Host.Run("click Menu"));
            // Escape while paused goes to the menu and opens no leaderboard.
            Host.Run("menu PlayModeButton");
            Host.Run("key Escape");
            string menu = Host.Run("key Escape");
            Assert.Contains("PLAY PRACTICE", menu);
            Assert.DoesNotContain("Play Games", menu);
        }

        [Fact]
        public void CameraFollowsForwardOnly()
        {
            Play(0);
            Host.Run("tap");
            Host.Run("wait 0.5");
            Transform camera = Camera.main.transform;
            // The camera keeps 3.9 to 4 units ahead of the player and stays at y = 0.
            Assert.InRange(camera.position.x, Player().transform.position.x + 3.9f, Player().transform.position.x + 4f);
            Assert.Equal(0f, camera.position.y);
            // Moving the player backwards leaves the camera where it is, because it only follows
            // forward.
            Player().GetComponent<Rigidbody2D>().velocity = new Vector2(-3f, 0f);
            Host.Run("wait 0.02");
            float x = camera.position.x;
            Host.Run("wait 0.5");
            Assert.Equal(x, camera.position.x);
        }

        [Fact]
        public void ScrolledBackgroundTileLeaps60Units()
        {
            Play(0);
            Host.Run("scroll");
            // A scrolled background tile jumps to x = 60.
            Assert.Equal(60f, MenuTests.Find("Background 1").transform.position.x);
        }

        [Fact]
        public void ColoursAreAppliedOnAwake()
        {
            MenuTests.Start();
            Host.Run("menu MainColorChangeButton");
            Host.Run("menu PlayerColorChangeButton");
            Config.ActiveModeIndex = 3;
            Host.Run("menu PlayModeButton");
            Host.Run("touch ModeController");
            // With both colours changed, mode 3 is used so that a barrier exists to be painted and
            // later hit.
            Assert.Equal(Config.ActivePlayerColor, Player().GetComponent<ParticleSystem>().startColor);
            // Every sprite except the flames takes the main colour.
            Assert.All(Engine.Objects.Where(o => o.GetComponent<SpriteRenderer>() != null && o.tag != "CandleFlame"),
                o => Assert.Equal(Config.ActiveMainColor, o.GetComponent<SpriteRenderer>().color));
            Host.Run("touch Barrier");
            // The death effect spawned by the barrier hit takes the player colour.
            Assert.Equal(Config.ActivePlayerColor, MenuTests.Find("Player Destroy(Clone)").GetComponent<ParticleSystem>().startColor);
        }
    }
}
