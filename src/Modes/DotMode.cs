/*
 * Adds a dot between candles and ends the run on the first missed flame. Each set gets one candle
 * and one dot, placed halfway to the next candle's x at a random height between -4 and 4.
 */
using Utills;
using UnityEngine;

namespace Modes
{
    public class DotMode : BaseMode
    {
        // Objects
        private GameObject dotPrefab;

        // Functions
        protected override void Awake()
        {
            dotPrefab = Resources.Load("Barriers/Circle") as GameObject;
            dotPrefab.GetComponent<SpriteRenderer>().color = Config.ActiveMainColor;
            base.Awake();
            // ModeController calls Config.StartRun before adding the mode, so this setting lasts
            // the whole run.
            Config.KillOnNextMiss = true;
        }
        protected override void Set(int index)
        {
            GenerateCandle(index);
            GenerateDot(index);
        }

        protected void GenerateDot(int index)
        {
            Vector2 pos = new Vector2();
            // With the defaults, index 1 gives x = 16 + 0 + 8 + 4 = 28, midway between the candles
            // at 24 and 32.
            pos.x = Offset + LastPosition.x + index * Distance + Distance / 2f;
            pos.y = Random.Range(-4f, 4f);
            GameObject dot = Instantiate(dotPrefab, pos, Quaternion.identity) as GameObject;
            dot.name = "dot";
            dot.transform.parent = Sets[SetIndex].transform;
        }
    }
}
