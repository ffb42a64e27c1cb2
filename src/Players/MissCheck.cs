/*
 * Handles the player passing a candle flame. When Config.KillOnNextMiss is set, this ends the run.
 * Otherwise each miss costs one point more than the last, and a negative score ends the run. The
 * flame's set is scheduled for removal, and "-n" shows near the flame for half a second.
 */
using Interfaces;
using Utills;
using UnityEngine;

namespace Players
{
    public class MissCheck : MonoBehaviour
    {
        private GUISkin GUIskin;
        private bool started;
        private float startTime;
        private int fontSize;
        private Vector2 missPosition;
        private GUIContent content;

        private void Awake()
        {
            GUIskin = Resources.Load("Skins/GameGUISkin") as GUISkin;
            GUIskin.label.normal.textColor = Config.ActiveMainColor;
            fontSize = (int)(Screen.height * 0.15f);
        }
        private void OnTriggerEnter2D(Collider2D col)
        {
            if (col.CompareTag("CandleFlame"))
            {
                if (Config.KillOnNextMiss)
                {
                    Config.IsPlayerDead = true;
                }
                else
                {
                    started = true;
                    startTime = Time.time;
                    missPosition = col.transform.position;
                    Config.Misses++;
                    // Misses 1, 2 and 3 cost 1, 2 and 3 points. A score of 2 at the third miss
                    // drops to -1, which sets the dead flag.
                    Config.Score -= Config.Misses;
                    if (Config.Score < 0 || Config.KillOnNextMiss)
                    {
                        Config.IsPlayerDead = true;
                    }
                    content = new GUIContent("-" + Config.Misses);
                    // DestroySelf on the flame's parent set removes the whole set after
                    // Config.CandleDestroyTime, unless the player dies first.
                    col.transform.parent.gameObject.AddComponent<DestroySelf>(); // Destroy flame
                }
            }
        }
        private void OnGUI()
        {
            // The label shows for 0.5 seconds after the latest miss; each new miss restarts that
            // window.
            if (Config.KillOnNextMiss == false && started == true && Time.time < (startTime + 0.5f))
            {
                GUI.skin = GUIskin;
                GUIskin.label.fontSize = fontSize;
                Vector2 scoreSize = GUIskin.label.CalcSize(content);
                // World y is negated before conversion. The label is then lifted by its own height
                // plus 11% of screen height.
                Vector2 pos = Camera.main.WorldToScreenPoint(new Vector2(missPosition.x, -missPosition.y));
                GUI.depth = 2;
                GUI.Label(new Rect(pos.x - scoreSize.x / 2f, pos.y - scoreSize.y - Screen.height * 0.11f, scoreSize.x, scoreSize.y), "-" + Config.Misses);
            }
        }
    }
}
