/*
 * Watches the shared dead flag. In the frame it turns true, it plays the crash effect and sound,
 * destroys the player and raises the saved mode high score if beaten. It reports the run to Google
 * Play Games: the score goes to the mode achievement, a score achievement and the mode
 * leaderboard. The run length in seconds goes to a time achievement and is added to the player's
 * overall-time leaderboard total.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Utills;
using UnityEngine;

namespace Players
{
    public class DeadCheck : MonoBehaviour
    {
        GameObject crash;
        private void Awake()
        {
            crash = Resources.Load("Player/PlayerDestroy") as GameObject;
            crash.GetComponent<ParticleSystem>().startColor = Config.ActivePlayerColor;
        }

        private void Update()
        {
            if (Config.IsPlayerDead == true)
            {
                // The crash effect copy is removed after 0.4 seconds.
                Destroy(Instantiate(crash, transform.position, Quaternion.identity), 0.4f);
                Config.WaterDestroy.Play();
                // Destroy takes effect at the end of the frame, so the rest of this block still
                // runs, once.
                Destroy(gameObject);
                if (Config.Score > Config.ModeHighscore)
                {
                    Config.ModeHighscore = Config.Score;
                }
                PlayGamesPlatform.Instance.IncrementAchievement(Config.ActiveAchievment, Config.Score, success => { });
                PlayGamesPlatform.Instance.IncrementAchievement("<SCORE_ACHIEVEMENT_ID>", Config.Score, success => { });
                Social.ReportScore(Config.Score, Config.ActiveLeaderboard, success => { });
                
                // A run shown as 2:05 gives 125 seconds.
                int lastGameSeconds = (Config.Minutes * 60) + Config.Seconds;
                PlayGamesPlatform.Instance.IncrementAchievement("<TIME_ACHIEVEMENT_ID>", lastGameSeconds, success => { });
                PlayGamesPlatform.Instance.LoadScores("<OVERALL_TIME_LEADERBOARD_ID>", LeaderboardStart.PlayerCentered, 100, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, (LeaderboardScoreData data) =>
                {
                    if (data.Status == ResponseStatus.Success)
                    {
                        // The new total is the stored value plus this run, so 3000 + 125 reports
                        // 3125. Nothing is reported if loading fails.
                        long score = data.PlayerScore.value + lastGameSeconds;
                        Social.ReportScore(score, "<OVERALL_TIME_LEADERBOARD_ID>", success => { });
                    }
                });
            }
        }
    }
}
