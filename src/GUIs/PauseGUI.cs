/*
 * While paused, shows the Resume, Leaderboard and Menu buttons. Otherwise Escape, Menu or P sets
 * Config.PauseGame, and the next OnGUI pass shows them.
 */
using Utills;

namespace GUIs
{
    public class PauseGUI : InputGUI
    {
        protected override void OnGUI()
        {
            base.OnGUI();
            if (Config.PauseGame == true)
            {
                ResumeButton();
                LeaderboardButton();
                MenuButton();
            }
            else if (GUIKeyDown(UnityEngine.KeyCode.Escape) || GUIKeyDown(UnityEngine.KeyCode.Menu) || GUIKeyDown(UnityEngine.KeyCode.P))
            {
                Config.PauseGame = true;
            }
        }
    }
}
