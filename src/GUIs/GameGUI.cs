/*
 * Draws the in-game score and the elapsed run time in the top-right corner with IMGUI. Update
 * starts a clock in the first frame that Config.Score is above zero. Until the player dies, it
 * writes whole minutes and seconds into Config.Minutes and Config.Seconds. OnGUI reads those
 * shared values back. It lays out a large score label, a half-size time label to its left, and one
 * box drawn around both.
 */
using Utills;
using UnityEngine;

namespace GUIs
{
    public class GameGUI : MonoBehaviour
    {
        private GUISkin GUIskin;
        private bool started;
        private float startTime;
        private int fontSize;

        private void Awake()
        {
            GUIskin = Resources.Load("Skins/GameGUISkin") as GUISkin;
            GUIskin.label.normal.textColor = Config.ActiveMainColor;
            // The score font is 15% of screen height and the time font is half of that, so a 1080
            // px screen gives 162 and 81.
            fontSize = (int)(Screen.height * 0.15f);
        }

        private void Update()
        {
            // The clock starts at the first point scored, not at scene load, so time spent before
            // the first flame is not counted.
            if(started == false && Config.Score > 0)
            {
                started = true;
                startTime = Time.time;
            }
            if (started == true && Config.IsPlayerDead == false)
            {
                float scoreTime = Time.time - startTime;
                Config.Minutes = (int)(scoreTime / 60f);
                // For example, 125.7 seconds gives 2 minutes and 5 seconds, which OnGUI shows as
                // "2:05".
                Config.Seconds = (int)(scoreTime % 60f);
            }
        }

        private void OnGUI()
        {
            GUI.color = Config.ActiveMainColor;
            GUI.skin = GUIskin;
            GUIskin.label.fontSize = fontSize;
            GUIContent scoreText = new GUIContent(Config.Score.ToString());
            Vector2 scoreSize = GUI.skin.label.CalcSize(scoreText);
            // Half the width of a space at the full font size, used to pad the box around both
            // labels.
            float offset = GUI.skin.label.CalcSize(new GUIContent(" ")).x * 0.5f;
            // Each label is measured at the size it will be drawn at, so the font size is switched
            // before every CalcSize and again before every Label.
            GUIskin.label.fontSize = fontSize / 2;
            GUIContent timeText = new GUIContent(Config.Minutes + ":" + Config.Seconds.ToString("D2"));
            Vector2 timeSize = GUI.skin.label.CalcSize(timeText);
            GUIskin.label.fontSize = fontSize;
            GUI.Label(new Rect(Screen.width * 0.98f - scoreSize.x, Screen.height * 0.06f, scoreSize.x, scoreSize.y), scoreText);
            GUIskin.label.fontSize = fontSize / 2;
            GUI.Label(new Rect(Screen.width* 0.98f - scoreSize.x - timeSize.x, Screen.height * 0.06f, timeSize.x, timeSize.y), timeText);
            // The box starts one offset left of the time label and half an offset above the
            // labels. It is as tall as the score label plus one offset.
            GUI.Box(new Rect(Screen.width * 0.98f - scoreSize.x - timeSize.x - offset, Screen.height * 0.06f - offset * 0.5f, scoreSize.x + timeSize.x + offset * 2, scoreSize.y + offset), string.Empty);
        }
    }
}
