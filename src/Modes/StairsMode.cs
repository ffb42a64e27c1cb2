/*
 * Builds candles as a staircase, 4 units apart, with the first missed flame ending the run.
 * Heights start at 0, so the candles rise 1, 2, ..., 8, fall 7, ..., 1, then climb again.
 */
using Utills;

namespace Modes
{
    public class StairsMode : BaseMode
    {
        private bool reverse;

        protected override void Awake()
        {
            base.Awake();
            Distance = 4;
            LowestCandleHeight = 0;
            HighestCandleHeight = 0;
            Config.KillOnNextMiss = true;
        }

        protected override void GenerateCandle(int index)
        {
            // Direction flips only on reaching 8 or 1. The height then steps once, so 8 is
            // followed by 7 and 1 by 2.
            if (LowestCandleHeight == 8)
            {
                reverse = true;
            }
            else if (LowestCandleHeight == 1)
            {
                reverse = false;
            }
            if (reverse)
            {
                LowestCandleHeight--;
            }
            else
            {
                LowestCandleHeight++;
            }
            HighestCandleHeight = LowestCandleHeight;
            base.GenerateCandle(index);
        }
    }
}
