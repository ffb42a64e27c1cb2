using Utills;

namespace GUIs
{
    /// <summary>
    /// The death menu. Once the player is gone it offers Restart, Leaderboard and Menu.
    /// </summary>
    public class DeadGUI : InputGUI
    {
        protected override void OnGUI()
        {
            base.OnGUI();
            if (Config.ShowDeadGUI == true)
            {
                RestartButton();
                LeaderboardButton();
                MenuButton();
            }
        }
    }
}
