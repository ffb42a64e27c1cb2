/*
 * Drives the main menu. It tints the players and interface in the chosen colours and rebuilds the
 * play and data button labels from Config every frame. It exposes handlers for buttons and toggles
 * that change the mode, colours and mute settings and open Google Play screens. Mode and colour
 * handlers only step Config indices. The labels pick up a change on the next frame, but sprites,
 * images and particles are repainted only in Awake and in the colour handlers. Space plays the
 * selected mode and Escape quits.
 */
using GooglePlayGames;
using Utills;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace UIs
{
    public class MenuUI : MonoBehaviour
    {
        /// <summary>
        /// Particle systems take the player colour; sprite renderers and images take the main
        /// colour.
        /// </summary>
        public ParticleSystem[] Players;
        public SpriteRenderer[] InterfaceObjects;

        public Text PlayButtonText;
        public Text DataReloadButtonText;
        public Button PlayButton;
        public Button DataReloadButton;
        public Image[] Images;

        string loadingString = "LOADING DATA";

        private void Awake()
        {
            foreach (var player in Players)
            {
                player.startColor = Config.ActivePlayerColor;
            }
            foreach (var spriteRenderer in InterfaceObjects)
            {
                spriteRenderer.color = Config.ActiveMainColor;
            }
            foreach (var image in Images)
            {
                image.color = Config.ActiveMainColor;
            }
        }

        private void Update()
        {
            // Column 0 of Config.Modes holds the mode name. ModeController turns it into the
            // component type "Modes." + name + "Mode".
            PlayButtonText.text = "PLAY " + Config.Modes[Config.ActiveModeIndex, 0].ToUpper();
            // Both buttons stay disabled while Config.LoadingData is set and re-enable once it
            // clears.
            PlayButton.interactable = !Config.LoadingData;
            DataReloadButton.interactable = !Config.LoadingData;
            // Only Android shows the player name, ranks and another player's score. Other
            // platforms show just the high score.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Config.DataLoadingSuccessful == true)
                {
                    DataReloadButtonText.text =
                    Config.PlayerName + "\n" +
                    "Mode score: " + Config.ModeHighscore + " (rank: " + Config.ModeRank + "/" + Config.ModeScoresCount + ")\n" +
                    "Total score: " + Config.TotalScoresValue + " (rank: " + Config.TotalScoresRank + "/" + Config.TotalScoresCount + ")";
                    // With more than one score in the mode, names the other player. That score is
                    // called second when this player's high score is greater, otherwise best. A
                    // high score of 50 against 40 reads "Second score in mode: 40".
                    if (Config.ModeScoresCount > 1)
                    {
                        DataReloadButtonText.text += Config.ModeHighscore > Config.AnotherPlayerScore ?
                        "\nSecond score in mode: " + Config.AnotherPlayerScore + " by:\n" + Config.AnotherPlayerName :
                        "\nBest score in mode: " + Config.AnotherPlayerScore + " by:\n" + Config.AnotherPlayerName;
                        if (Config.LoadingData)
                        {
                            DataReloadButtonText.text += "\n" + Loading();
                        }
                    }
                    else if (Config.LoadingData)
                    {
                        DataReloadButtonText.text += "\n\n" + Loading();
                    }
                }
                else
                {
                    // Without loaded data, shows the high score followed by either the loading
                    // text or a prompt to connect and press this button.
                    if (Config.LoadingData)
                    {
                        DataReloadButtonText.text =
                        "Unknown player\n" +
                        "Your highscore: " + Config.ModeHighscore + "*\n\n" + Loading();
                    }
                    else
                    {
                        DataReloadButtonText.text =
                        "Unknown player\n" +
                        "Your highscore: " + Config.ModeHighscore + "*\n" +
                        "Connect to internet & click this\n" +
                        "button to load your name, rank,\n" +
                        "scores & best player! Score\n" +
                        "saving also needs internet!";
                    }
                }
            }
            else
            {
                DataReloadButtonText.text = "Highscore: " + Config.ModeHighscore;
            }

            // These keys are read through Input in Update, unlike the IMGUI event checks in
            // InputGUI.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                PlayModeButton();
            }
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                QuitGameButton();
            }
        }

        public void PlayModeButton()
        {
            SceneManager.LoadScene(2);
        }
        /// <summary>
        /// Steps the selected mode index; the play label reflects it on the next Update.
        /// </summary>
        public void PreviousModeButton()
        {
            Config.ActiveModeIndex--;
        }
        public void ReloadAllData()
        {
            // The result callback is ignored. Progress and outcome show through Config.LoadingData
            // and Config.DataLoadingSuccessful in Update.
            Config.ReloadAllData(b => { });
        }
        public void NextModeButton()
        {
            Config.ActiveModeIndex++;
        }
        /// <summary>
        /// Repaints sprites and images at once, because Update never recolours them; particle
        /// systems keep the player colour.
        /// </summary>
        public void MainColorChangeButton()
        {
            Config.ActiveMainColorIndex++;
            foreach (var spriteRenderer in InterfaceObjects)
            {
                spriteRenderer.color = Config.ActiveMainColor;
            }
            foreach (var image in Images)
            {
                image.color = Config.ActiveMainColor;
            }
        }
        /// <summary>
        /// Repaints only the menu's particle systems.
        /// </summary>
        public void PlayerColorChangeButton()
        {
            Config.ActivePlayerColorIndex++;
            foreach (var player in Players)
            {
                player.startColor = Config.ActivePlayerColor;
            }
        }
        public void ShowLeaderboards()
        {
            // Signs in to Play Games first; the leaderboard screen opens only if sign-in succeeds.
            PlayGamesPlatform.Instance.Authenticate(success => {
                if (success)
                {
                    Social.ShowLeaderboardUI();
                }
            });
        }
        /// <summary>
        /// The toggle passes true when it is on, so on means music plays and MuteMusic is stored as
        /// the inverse.
        /// </summary>
        public void MuteMusicButton(bool unmute)
        {
            Config.MuteMusic = !unmute;
        }
        public void QuitGameButton()
        {
            Application.Quit();
        }
        public void MuteSoundsButton(bool unmute)
        {
            Config.MuteSounds = !unmute;
            // On unmute, the fire, water and flap sounds each play once.
            if (Config.MuteSounds == false)
            {
                Config.FireDestroy.Play();
                Config.WaterDestroy.Play();
                Config.WaterFlap.Play();
            }
        }
        public void ShowAchievements()
        {
            PlayGamesPlatform.Instance.Authenticate(success => {
                if (success)
                {
                    Social.ShowAchievementsUI();
                }
            });
        }
        /// <summary>
        /// Returns the next frame of the loading text. It cycles "LOADING DATA", ".LOADING DATA.",
        /// "..LOADING DATA..", "...LOADING DATA..." and then back, one step per call.
        /// </summary>
        private string Loading()
        {
            if (loadingString == "...LOADING DATA...")
            {
                loadingString = "LOADING DATA";
            }
            else
            {
                loadingString = "." + loadingString + ".";
            }
            return loadingString;
        }
    }
}
