/*
 * Alternates candles between 8 and 1 parts tall. Awake sets 8, so the first candle flips to 1,
 * then 8, then 1, and so on.
 */
namespace Modes
{
    public class ContrastMode : BaseMode
    {
        protected override void Awake()
        {
            base.Awake();
            LowestCandleHeight = 8;
            HighestCandleHeight = 8;
        }

        protected override void GenerateCandle(int index)
        {
            if (LowestCandleHeight == 8)
            {
                LowestCandleHeight = 1;
            }
            else if (LowestCandleHeight == 1)
            {
                LowestCandleHeight = 8;
            }
            // Equal bounds make Random.Range return exactly this height.
            HighestCandleHeight = LowestCandleHeight;
            base.GenerateCandle(index);
        }
    }
}
