/*
 * Shared base for IMGUI overlay menus. It loads the menu skin and sizes buttons from the screen.
 * It offers Restart, Resume, Leaderboard and Menu buttons for subclasses to call from OnGUI. Each
 * button also fires on certain key presses, read from the IMGUI event in progress. Each acts by
 * changing Config flags or loading a scene by build index. Subclasses call base.OnGUI first so the
 * colour and skin are set before any button is drawn.
 */
using GooglePlayGames;
using Utills;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GUIs
{
    public abstract class InputGUI : MonoBehaviour
    {
        protected GUISkin GUISkin;
        protected int ButtonWidth;
        protected int ButtonHeight;

        protected void Awake()
        {
            GUISkin = Resources.Load("Skins/MenuSkin") as GUISkin;
            ButtonWidth = (int)(Screen.width * 0.5f);
            ButtonHeight = (int)(Screen.height * 0.15f);
            // Button text is half the button height, which is 7.5% of screen height.
            GUISkin.button.fontSize = ButtonHeight / 2;
        }

        protected virtual void OnGUI()
        {
            GUI.color = Config.ActiveMainColor;
            GUI.skin = GUISkin;
        }

        protected void RestartButton()
        {
            // Restart and Resume use the same rect, just above the centred Leaderboard button,
            // with Menu below it.
            if (GUIKeyDown(KeyCode.Space) || GUIKeyDown(KeyCode.Menu) || GUI.Button(new Rect(Screen.width * 0.5f - ButtonWidth * 0.5f, Screen.height * 0.49f - ButtonHeight * 1.5f, ButtonWidth, ButtonHeight), "Restart"))
            {
                // The dead flag lives in static Config and survives the scene load, so it is
                // cleared before the game scene reloads.
                Config.IsPlayerDead = false;
                SceneManager.LoadScene(2);
            }
        }
        protected void ResumeButton()
        {
            if (GUIKeyDown(KeyCode.Space) || GUIKeyDown(KeyCode.Menu) || GUIKeyDown(KeyCode.P) || GUI.Button(new Rect(Screen.width * 0.5f - ButtonWidth * 0.5f, Screen.height * 0.49f - ButtonHeight * 1.5f, ButtonWidth, ButtonHeight), "Resume"))
            {
                Config.PauseGame = false;
            }
        }

        /// <summary>
        /// Virtual, so a subclass can open a different board.
        /// </summary>
        protected virtual void LeaderboardFunction()
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(Config.ActiveLeaderboard);
        }
        protected void LeaderboardButton()
        {
            if (GUI.Button(new Rect(Screen.width * 0.5f - ButtonWidth * 0.5f, Screen.height * 0.5f - ButtonHeight * 0.5f, ButtonWidth, ButtonHeight), "Leaderboard"))
            {
                LeaderboardFunction();
            }
        }
        protected void MenuButton()
        {
            if (GUIKeyDown(KeyCode.Escape) || GUI.Button(new Rect(Screen.width * 0.5f - ButtonWidth * 0.5f, Screen.height * 0.51f + ButtonHeight * 0.5f, ButtonWidth, ButtonHeight), "Menu"))
            {
                SceneManager.LoadScene(1);
            }
        }

        /// <summary>
        /// True only for the KeyDown event of that key. It reads the IMGUI event, not Input state,
        /// so it only works when called from OnGUI.
        /// </summary>
        protected bool GUIKeyDown(KeyCode key)
        {
            return (Event.current.type == EventType.KeyDown) && (Event.current.keyCode == key);
        }
    }
}
